/*
 * One leaderboard row. Assign stores a name, score and picture, and writes whichever text meshes
 * are assigned in the inspector. It then places a sprite built from the picture at imagePos.
 */
using UnityEngine;

public class FacebookLeaderContent : MonoBehaviour
{

    internal string firstName = "User";
    internal string lastName = "Name";
    internal int score;

    internal Texture userImage;
    GameObject displayUserImage;
    public tk2dSpriteCollectionSize size = new tk2dSpriteCollectionSize();

    public tk2dTextMesh firstNameTextMesh;
    public tk2dTextMesh lastNameTextMesh;
    public tk2dTextMesh scoreTextMesh;
    public Transform imagePos;

    public void Assign(string first, string second, int score, Texture image)
    {

         firstName = first;
         lastName = second;
         this.score = score;
         userImage = image;

        // Each text mesh is optional; an unassigned one is skipped while the value is still
        // stored.
        if (firstNameTextMesh != null)
        {
            firstNameTextMesh.text = firstName;
            firstNameTextMesh.Commit();
        }

        if (lastNameTextMesh != null)
        {
            lastNameTextMesh.text = lastName;
            lastNameTextMesh.Commit();
        }

        if (scoreTextMesh != null)
        {
            scoreTextMesh.text = score.ToString();
            scoreTextMesh.Commit();
        }
        
        // The fallback is applied before the sprite is built, so a null image still yields the
        // prefab manager's default picture.
        if (userImage == null)
            userImage = PrefabManager.Instance.defalutUserImage;
        
        displayUserImage = MethodLibrary.CreateSprite(userImage, size);
        // The world position is copied before parenting, so the sprite sits exactly on imagePos;
        // each call creates another sprite there.
        displayUserImage.transform.position = imagePos.position;
        displayUserImage.transform.parent = imagePos;

        
    }

	
}
