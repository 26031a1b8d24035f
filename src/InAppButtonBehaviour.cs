using UnityEngine;

/// <summary>
/// <para> Simple button behaviour, that changes the color depending on his state </para>
/// <para> used in "InApp.cs" </para>
/// </summary>
public class InAppButtonBehaviour : MonoBehaviour
{

    private tk2dSprite sprite;
    internal SelectedState state = SelectedState.Not_Selected;
    private float alpha = 1.0f;
    private float selectedAlpha = 0.75f;

    private void Awake()
    {
        sprite = GetComponent<tk2dSprite>();
    }

    // Update is called once per frame
    public void Update()
    {
        switch (state)
        {
            case SelectedState.Not_Selected:
                sprite.color = Color.white * alpha;
                break;
            case SelectedState.Selected:
                sprite.color = Color.white * selectedAlpha;
                break;
        }
    }

    /// <summary>
    /// Used in "InApp.cs" toggles to the given state.
    /// </summary>
    /// <param name="state"> Wished state. </param>
    internal void Toggle(SelectedState state)
    {
        this.state = state;
    }

    /// <summary>
    /// Combination of states. Only used in "InApp.cs"
    /// </summary>
    internal enum SelectedState
    {
        Selected,
        Not_Selected
    }
}
