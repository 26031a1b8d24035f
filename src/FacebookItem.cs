/*
 * Persistent singleton around the Facebook SDK that initializes it on Start. On login it requests
 * the user's profile with up to 100 friends, and the user's own picture alongside. The profile
 * callback stores the first name, rebuilds the friend list from at most the first 20 friends and
 * fires one picture request per friend. Those callbacks append textures in arrival order. The
 * user's picture is kept statically and handed to a FacebookImage in the scene. Score results map
 * user IDs to score entries and fetch each user's picture.
 */
using System.Collections.Generic;
using UnityEngine;

public class FacebookItem : MonoBehaviour {

    internal List<object> friends;
    internal Dictionary<string, string> profile;
    /// <summary>
    /// Filled by ScoresCallback and keyed by user ID; Dictionary.Add throws if the same ID is added
    /// twice.
    /// </summary>
    internal Dictionary<string, UnityEngine.Texture> friendImages = new Dictionary<string, UnityEngine.Texture>();
    internal List<Dictionary<string, string>> friendsList = new List<Dictionary<string, string>>();
    internal List<Texture> friendsProfilePicture = new List<Texture>();
    internal Dictionary<string, object> scores;
    /// <summary>
    /// The user texture and name are static, so they are readable without an instance; the name
    /// stays "User" until a profile arrives.
    /// </summary>
    static UnityEngine.Texture userTexture;
    static string userName = "User";

    /// <summary>
    /// Width and height in pixels requested for the user's and friends' profile pictures.
    /// </summary>
    public static int[] imageSize = new int[2] { 128, 128 };

    public static string UserName {
        get {
            return userName;
        }
        set {
            userName = value;
        }
    }

    public static Texture UserTexture {
        get {
            return userTexture;
        }
        set {
            userTexture = value;
        }
    }


    bool isInit = false;
    static FacebookItem instance;

    public static FacebookItem Instance { get { return instance; } }

    /// <summary>
    /// The first instance becomes Instance and survives scene loads; a later duplicate destroys its
    /// own GameObject.
    /// </summary>
    void Awake() {
        if (instance != null) {
            GameObject.Destroy(gameObject);
        }
        else {
            instance = this;
        }


        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start() {

        Initialize();
    }

    public void Initialize() {

        // The component stays disabled until OnInitComplete re-enables it once the SDK reports it
        // is ready.
        enabled = false;

        FB.Init(this.OnInitComplete, this.OnHideUnity);
    }

    public void Login() {
        // Requests the publish_actions permission; LoginCallback runs when the login attempt
        // finishes.
        FB.Login("publish_actions", LoginCallback);
    }

    private void OnInitComplete() {
        this.enabled = true;

        isInit = true;

       CallGetAuthResponse();

    }
    private void OnHideUnity(bool isGameShown) {

        Debug.Log("Is game showing? " + isGameShown);

    }

    private void CallGetAuthResponse() {

        FB.GetAuthResponse(Callback);
    }

    public void LoginCallback(FBResult result) {


        FbDebug.Log("call Loginasdasd:" + FB.UserId);
        // One query returns the id, the first name and up to 100 friends with first name, last
        // name and id. APICallback parses the same response text for both profile and friends.
        FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,last_name,id)", Facebook.HttpMethod.GET, APICallback);
       
        // The user's picture is requested at once, not after the profile response arrives.
        MyPictureAPICall();
    }

    void APICallback(FBResult result) {

        // On error nothing is changed, so earlier profile and friend data remain.
        if (result.Error != null) {
            Debug.LogError(result.Error);
            return;
        }

        profile = MethodLibrary.DeserializeJSONProfile(result.Text);
        
        userName = profile["first_name"];
  
        friends = MethodLibrary.DeserializeJSONFriends(result.Text);
        // Both lists are cleared first, so a repeated login replaces the friends rather than
        // appending to them.
        friendsList.Clear();
        friendsProfilePicture.Clear();


        // Only up to 20 friends are kept and fetched; with 7 friends the loop runs 7 times.
        for (int i = 0; i < 20 && i < friends.Count; i++) {
            Dictionary<string, string> friend = MethodLibrary.GetFriend(friends, i);

            friendsList.Add(friend);

            
            // Index i is the friend just added, because the list was cleared and gets one entry
            // per iteration.
            FB.API(MethodLibrary.GetPictureURL(friendsList[i]["id"], imageSize[0], imageSize[1]), Facebook.HttpMethod.GET, FriendPictureCallBack);

        }
    }

    void Callback(FBResult result) {

    }

    void ScoresCallback(FBResult result) {

        if (result.Error != null) {
            Debug.LogError(result.Error);
            return;
        }

        // Each call starts a fresh map, and Add throws if one user ID appears twice in the result.
        scores = new Dictionary<string, object>();

        List<object> scoresList = MethodLibrary.DeserializeScores(result.Text);

        foreach (object score in scoresList) {
            var entry = (Dictionary<string, object>)score;
            var user = (Dictionary<string, object>)entry["user"];

            string userId = (string)user["id"];

            scores.Add(userId, entry);

            // The lambda captures the userId declared inside the loop, so each picture is stored
            // under its own user.
            FB.API(MethodLibrary.GetPictureURL(userId, 128, 128), Facebook.HttpMethod.GET, delegate(FBResult pictureResult) {
                if (pictureResult.Error != null) {
                    Debug.LogError(pictureResult.Error);
                } else {
                    friendImages.Add(userId, pictureResult.Texture);
                }
            });
        }

        Debug.Log("GOT SCORES");
    }
    


    public void MyPictureAPICall() {

        FB.API(MethodLibrary.GetPictureURL("me",imageSize[0], imageSize[1]), Facebook.HttpMethod.GET, MyPictureCallback);
    }


    void MyPictureCallback(FBResult result) {

        if (result.Error != null) {
            Debug.LogError(result.Error);
            return;
        }


       userTexture = result.Texture;
       
        FacebookImage facebookMngr = (FacebookImage)GameObject.FindObjectOfType(typeof(FacebookImage));

        facebookMngr.Display(userTexture);
    }

    void FriendPictureCallBack(FBResult result) {


        if (result.Error != null) {
            Debug.LogError(result.Error);
            return;
        }

        // Textures are appended as responses arrive with no friend ID attached, so their order
        // need not match friendsList.
        friendsProfilePicture.Add(result.Texture);
    }
}
