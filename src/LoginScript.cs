/*
 * Keeps the player signed in to the Backtory backend and wraps its user-account calls. Awake and
 * onlineStart check PlayerPrefs for stored backend credentials, using the string "null" to mean
 * none stored. If none are stored, a guest login runs and saves the username, password and user
 * id. If they are stored, the three game-mode buttons are enabled and the current user's id is
 * read. The remaining methods send registration, login, profile, password and logout requests in
 * the background and only log their results. The one exception is logout, which resets the stored
 * credentials to "null".
 */
using Backtory.Core.Public;
using UnityEngine;
using UnityEngine.UI;

public class LoginScript : MonoBehaviour {


    public Button btnDefault, btnPro, btnTop;

    public GameObject panelUser;


    void Awake()
    {      
        // The three mode buttons stay disabled until credentials exist, either from an earlier
        // session or from a successful guest login.
        if (PlayerPrefs.GetString("busername", "null") == "null" || PlayerPrefs.GetString("bpassword", "null") == "null")
        {
            signupGeust();
        }
        else
        {
            btnDefault.interactable = true;
            btnTop.interactable = true;
            btnPro.interactable = true;
            getCurrentUser();
        }
    }

    public void onlineStart() {
        // "username" is a separate key from the backend credentials; when it is absent, the user
        // panel is opened. This runs in addition to the credential check below it.
        if (PlayerPrefs.GetString("username", "null") == "null")
        {
            panelUser.gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetString("busername", "null") == "null" || PlayerPrefs.GetString("bpassword", "null") == "null") {
            signupGeust();
        }
        else {
            btnDefault.interactable = true;
            btnTop.interactable = true;
            btnPro.interactable = true;
            getCurrentUser();
        }
    }


    public void  signupGeust() {
        Debug.Log("Start SignUP");
        // The result arrives in a callback. The buttons are enabled and the credentials saved only
        // when the login succeeds; on failure, nothing changes except a log line.
        BacktoryUser.LoginAsGuestInBackground((loginResponse) => {
            Debug.Log("CODE>>>" + loginResponse.Code);
            if (loginResponse.Successful)
            {
                PlayerPrefs.SetString("busername", BacktoryUser.CurrentUser.Username);
                PlayerPrefs.SetString("bpassword", BacktoryUser.CurrentUser.Password);
                PlayerPrefs.SetString("useridonline", BacktoryUser.CurrentUser.UserId);
                PlayerPrefs.Save();
                Debug.Log("your guest username: " + PlayerPrefs.GetString("busername", "null"));
                btnDefault.interactable = true;
                btnTop.interactable = true;
                btnPro.interactable = true;
            }
            else
            {
                Debug.Log("Login failed for other reasons like network issues.");
            }
        });
    }

    public void signupUser(string strFirstName, string strLastName, string strUserName, string strEmail, string strPassword, string strPhone, string strAvatar)
    {

        var user = new BacktoryUser()
        {
            FirstName = strFirstName,
            LastName = strLastName,
            Username = strUserName,
            Email = strEmail,
            Password = strPassword,
            PhoneNumber = strPhone,
            Avatar = strAvatar
        };
        // Registers a new account from the given fields. A 409 response means the username is
        // already taken.
        user.RegisterInBackground((response) => {
            if (response.Successful)
            {
                Debug.Log("Register Success; new username is " + response.Body.Username);
            }
            else if (response.Code == 409)
            {
                Debug.Log("Bad username; a user with this username already exists.");
            }
            else
            {
                Debug.Log("Registration failed; for network or some other reasons.");
            }
        });
    }


    public void login(string strUsername, string strPassword)
    {
        Debug.Log("Start LOGIN");
        // Stores nothing on success; it only logs, and codes 401, 417 and 500 each get their own
        // message.
        BacktoryUser.LoginInBackground(strUsername, strPassword, (loginResponse) => {
            if (loginResponse.Successful)
            {
                Debug.Log("Welcome " + strUsername);
            }
            else if (loginResponse.Code == 401)
            {
                Debug.Log("Either username or password is wrong.");
            }
            else if (loginResponse.Code == 417)
            {
                Debug.Log("ExpectationFailed");
            }
            else if (loginResponse.Code == 500)
            {
                Debug.Log("InternalServerError");
            }
            else
            {
                Debug.Log("Login failed for other reasons like network issues.");
            }
        });
    }

    public void getCurrentUser()
    {
        // Reads BacktoryUser.CurrentUser directly, so a backend session must already exist when
        // this is called. Only the user id is saved to PlayerPrefs; the other fields are just
        // logged.
        var currentUser = BacktoryUser.CurrentUser;
        var FirstName = currentUser.FirstName;
        var LastName = currentUser.LastName;
        var Username = currentUser.Username;
        var userId = currentUser.UserId;
        PlayerPrefs.SetString("useridonline", userId);
        PlayerPrefs.Save();
        Debug.Log("firstName>" + FirstName + "  lastName>" + LastName + "   username>" + Username + "   userID>" + userId);
    }

    public void logout() {
        BacktoryUser.LogoutInBackground();
        // Writing "null" back makes the next Awake or onlineStart perform a fresh guest login.
        PlayerPrefs.SetString("busername", "null");
        PlayerPrefs.SetString("bpassword", "null");
        PlayerPrefs.Save();
    }


    public void compelteSignupGuest(string strFirstName, string strLastName, string strEmail, string strNewPassword, string strNewUsername) {
        // Turns the current guest account into a full account with a new username and password.
        // The stored busername and bpassword keys are left unchanged by this method.
        var guestCompletionParam = new BacktoryUser.GuestCompletionParam()
        {
            FirstName = strFirstName, //new editable fields
            LastName = strLastName,  //new editable fields
            Email = strEmail, //new editable fields
            NewPassword = strNewPassword, //new editable fields
            NewUsername = strNewUsername //new editable fields
        };

        BacktoryUser.CurrentUser.CompleteRegistrationInBackgrond(guestCompletionParam, (completedUserResponse) => {
            if (completedUserResponse.Successful)
            {
                string firstName = completedUserResponse.Body.FirstName;
                Debug.Log(firstName + ", thanks for registration.");
            }
            else if (completedUserResponse.Code == 409)
            {
                Debug.Log("A user with this username already exists.");
            }
            else
            {

                Debug.Log("Registration failed.");
            }
        });
    }


    public void updateUser(string strFirstName, string strLastName, string strUserName, string strEmail, string strPhone, string strAvatar)
    {
        // Sets the new profile values on the current user object and then sends the update; the
        // outcome is only logged.
        var user = BacktoryUser.CurrentUser;
        user.FirstName = strFirstName;
        user.LastName = strLastName;
        user.Username = strUserName;
        user.Email = strEmail;
        user.PhoneNumber = strPhone;
        user.Avatar = strAvatar;
        user.UpdateUserInBackground((updatedUserResponse) => {
            if (updatedUserResponse.Successful)
            {
                Debug.Log("Your user updated successfully.");
            }
            else
            {
                Debug.Log("Request failed.");
            }
        });
    }

    public void changePassword(string strOldPass, string strNewPass)
    {
        string oldPass = strOldPass;
        string newPass = strNewPass;
        BacktoryUser.CurrentUser.ChangePasswordInBackground(oldPass, newPass, (changePassResponse) => {
            if (changePassResponse.Successful)
            {
                Debug.Log("Your password successfully changed.");
            }
            else if (changePassResponse.Code == 403)
            {
                Debug.Log("Old password was incorrect.");
            }
            else
            {
                Debug.Log("Request failed.");
            }
        });
    }

    public void forgetPassword()
    {
        // Sends the reset request for the current user's username, so a user must be signed in; on
        // failure, the server's message is logged.
        BacktoryUser.ForgotPasswordInBackground(BacktoryUser.CurrentUser.Username, (response) => {
            if (response.Successful)
            {
                Debug.Log("Go to your mail inbox and verify your request.");
            }
            else
            {
                Debug.Log("failed; " + response.Message);
            }
        });
    }



}
