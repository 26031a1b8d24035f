/*
 * Confirmation dialog for sharing a score or inviting friends. InIt hooks the confirm and cancel
 * buttons, sets the description and bonus text for the chosen state, and shows a countdown instead
 * of the bonus while the day's cooldown runs. Confirm posts a feed story or sends an app request
 * when logged in, adds bonus discipline if the wrapper's day check passes, and then closes.
 * Closing deactivates the object, and OnDisable then unhooks the buttons, so the next InIt does
 * not stack handlers.
 */
using UnityEngine;

public class SharePrompt : MonoBehaviour {

    internal enum ShareState { Share, Inivte}

    internal ShareState state = ShareState.Inivte;

    public tk2dUIItem promptConfirm;
    public tk2dUIItem promptCancel;

    public tk2dTextMesh itemDiscription;
    public tk2dTextMesh bonusText;
    public tk2dTextMesh cooldownText;

    public GameObject shareObject;
    public GameObject inviteObject;

    float per = .10f;

    string shareDiscription = "Share your score with your Friends.";
    string inviteDiscription = "Invite your friends.";


    // Use this for initialization
    void Start()
    {

        Cancel();
	}

    internal void InIt(ShareState state)
    {
        promptConfirm.OnClick += Confirm;
        promptCancel.OnClick += Cancel;

        this.state = state;
        
        string discriptionText = string.Empty;

        switch (this.state)
        {
            case ShareState.Share:
                discriptionText = shareDiscription;

                break;
            case ShareState.Inivte:
                discriptionText = inviteDiscription;

                break;
            default:
                break;
        }

        itemDiscription.text = discriptionText;
        itemDiscription.Commit();

        // The bonus text is shown by default; AssignCooldown hides it again when a cooldown
        // applies.
        bonusText.gameObject.SetActive(true);
        bonusText.text = "X" + ScoreController.DISCIPLINE_BONUS;
        bonusText.Commit();
        cooldownText.gameObject.SetActive(false);

        // The cooldown check runs only when a ScoreController exists; otherwise the bonus text
        // stays visible.
        if (ScoreController.Instance != null)
        {
            switch (state)
            {
                case ShareState.Inivte:

                    // The check is called with false here, while Confirm calls it with true just
                    // before granting the bonus.
                    if (!Wrapper.Instance.CheckInviteDay(false))
                    {
                        cooldownText.text = GetRemainingTime(Wrapper.Instance.nextInviteDay);

                        AssignCooldown();
                    }


                    break;
                case ShareState.Share:

                    if (!Wrapper.Instance.CheckShareDay(false))
                    {
                        cooldownText.text = GetRemainingTime(Wrapper.Instance.nextShareDay);

                        AssignCooldown();
                    }

                    break;
                default:
                    break;
            }
        }
    }

    void OnDisable()
    {
        promptConfirm.OnClick -= Confirm;
        promptCancel.OnClick -= Cancel;
    }

    public void Update()
    {
        // The countdown text is refreshed every frame, even while it is hidden.
        switch (state)
        {
            case ShareState.Inivte:
                cooldownText.text = GetRemainingTime(Wrapper.Instance.nextInviteDay);
                break;
            case ShareState.Share:
                cooldownText.text = GetRemainingTime(Wrapper.Instance.nextShareDay);
                break;
            default:
                break;
        }
        
        cooldownText.Commit();
    }

    public void Confirm()
    {
        // When not logged in, nothing is posted, but the dialog still closes.
        if (FB.IsLoggedIn)
        {
            switch (state)
            {
                case ShareState.Share:
                    FB.Feed(linkCaption: "Ninja Flick Community",
                    picture: "http://images.example/ninjaflick/AppIcon.png",
                    linkName: "Ninja Flick",
                    link:"https://community.example/ninja-flick",
                    linkDescription: " I got " + ScoreController.Instance.CurrentScore + " points in " + GetLevelName() + "! Can you beat that!");
                    // Bonus discipline is added only when CheckShareDay(true) returns true.
                    if (Wrapper.Instance.CheckShareDay(true))
                    {
                        ScoreController.Instance.AddBonusDiscipline();
                    }
                    break;
                case ShareState.Inivte:
                    FB.AppRequest(message: "Try to beat my score of " + ScoreController.Instance.CurrentScore + " in Ninja Flick!", title: "Play Ninja Flick.");
                    if (Wrapper.Instance.CheckInviteDay(true))
                    {
                        ScoreController.Instance.AddBonusDiscipline();
                    }
                    break;
                default:
                    break;
            }
        }

        Cancel();
    }

    public void Cancel()
    {
        gameObject.SetActive(false);
    }

    string GetLevelName()
    {
        // Any mode other than Surrounded is reported as "Last Stand".
        return Wrapper.Instance.CurrentGameMode == (int)GameMode.Surrounded ? "Surrounded" : "Last Stand";
    }

    public void AssignCooldown()
    {
        cooldownText.gameObject.SetActive(true);
        // maxChars is set from the countdown string's character count before the mesh is
        // committed.
        cooldownText.maxChars = cooldownText.NumTotalCharacters();
        cooldownText.Commit();
        bonusText.gameObject.SetActive(false);

    }

    public string GetRemainingTime(System.DateTime date)
    {
        System.TimeSpan time = date - System.DateTime.Now;
        // Only the hours, minutes and seconds parts are shown, so whole days are dropped: 1 day, 2
        // hours and 5 minutes appears as 02:05:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
    
    }
}
