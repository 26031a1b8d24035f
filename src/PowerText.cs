/*
 * Shows "X" and the total of one power, summed from the wrapper's unlocked powers and the effects
 * manager's score-unlocked powers. The index comes from the parent SpecialEffect's power value.
 */
using UnityEngine;

public class PowerText : MonoBehaviour
{

    internal tk2dTextMesh textMesh;
    internal SpecialEffectsManager manager;
    Wrapper wrapper;


    internal int powerIndex;
    /// <summary>
    /// Starting at -100 makes the first Update write the text unless the sum happens to equal -100.
    /// </summary>
    internal int lastCount = -100;

    public virtual void Start()
    {

        textMesh = GetComponent<tk2dTextMesh>();
        wrapper = GameObject.FindGameObjectWithTag("Global Wrapper").GetComponent<Wrapper>();


        SpecialEffect effect = transform.parent.GetComponent<SpecialEffect>();
        // Needs the SpecialEffect on the parent and the manager on the grandparent.
        manager = transform.parent.parent.GetComponent<SpecialEffectsManager>();


        powerIndex = (int)effect.sem_power;



    }

    public virtual void Update()
    {

        if ((wrapper.unlockedPowers[powerIndex] + manager.ScoreUnlockedPowers[powerIndex]) != lastCount)
        {
            textMesh.text = "X" + (wrapper.unlockedPowers[powerIndex] + manager.ScoreUnlockedPowers[powerIndex]).ToString();
            textMesh.Commit();
        }
        lastCount = wrapper.unlockedPowers[powerIndex] + manager.ScoreUnlockedPowers[powerIndex];



    }


}
