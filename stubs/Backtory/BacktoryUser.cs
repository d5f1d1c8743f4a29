// A plain stand-in for the Backtory SDK's accounts, not the real SDK: an in-process back end that
// keeps its accounts and the signed-in user in PlayerPrefs keys of its own ("backtory.accounts",
// "backtory.current"), so they survive a restart of the game as the SDK's session does. Answers
// come on a later frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Backtory.Core;
using UnityEngine;

namespace Backtory.Core
{
    public interface IBacktoryResponse
    {
        int Code { get; }
        bool Successful { get; }
        string Message { get; }
    }
}

namespace Backtory.Core.Public
{
    public class BacktoryResponse<T> : IBacktoryResponse
    {
        public int Code { get; set; }
        public bool Successful { get { return Code >= 200 && Code < 300; } }
        public string Message { get; set; }
        public T Body { get; set; }

        internal static BacktoryResponse<T> Ok(T body) { return new BacktoryResponse<T> { Code = 200, Message = "OK", Body = body }; }
        internal static BacktoryResponse<T> Fail(int code, string message) { return new BacktoryResponse<T> { Code = code, Message = message }; }
    }

    public class BacktoryUser
    {
        const string AccountsKey = "backtory.accounts";
        const string CurrentKey = "backtory.current";

        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
        public string Avatar { get; set; }

        public class GuestCompletionParam
        {
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Email { get; set; }
            public string NewPassword { get; set; }
            public string NewUsername { get; set; }
        }

        /// The signed-in user, read from PlayerPrefs on every call; null when nobody is signed in.
        public static BacktoryUser CurrentUser
        {
            get
            {
                string id = PlayerPrefs.GetString(CurrentKey, "");
                return Accounts().FirstOrDefault(a => a.UserId == id);
            }
        }

        public static void LoginAsGuestInBackground(Action<BacktoryResponse<BacktoryUser>> callback)
        {
            Engine.NextFrame(() =>
            {
                List<BacktoryUser> accounts = Accounts();
                BacktoryUser user = new BacktoryUser
                {
                    UserId = NewId(),
                    Username = "guest_" + NewId().Substring(0, 10),
                    Password = NewId().Substring(0, 12)
                };
                accounts.Add(user);
                Store(accounts, user.UserId);
                callback(BacktoryResponse<BacktoryUser>.Ok(user));
            });
        }

        public static void LoginInBackground(string username, string password, Action<BacktoryResponse<BacktoryUser>> callback)
        {
            Engine.NextFrame(() =>
            {
                List<BacktoryUser> accounts = Accounts();
                BacktoryUser user = accounts.FirstOrDefault(a => a.Username == username && a.Password == password);
                if (user == null)
                {
                    callback(BacktoryResponse<BacktoryUser>.Fail(401, "Unauthorized: wrong username or password."));
                    return;
                }
                Store(accounts, user.UserId);
                callback(BacktoryResponse<BacktoryUser>.Ok(user));
            });
        }

        public static void LogoutInBackground()
        {
            Engine.NextFrame(() => Store(Accounts(), ""));
        }

        public static void ForgotPasswordInBackground(string username, Action<BacktoryResponse<object>> callback)
        {
            Engine.NextFrame(() =>
            {
                if (Accounts().Any(a => a.Username == username)) callback(BacktoryResponse<object>.Ok(null));
                else callback(BacktoryResponse<object>.Fail(404, "No user with username " + username + "."));
            });
        }

        public void RegisterInBackground(Action<BacktoryResponse<BacktoryUser>> callback)
        {
            Engine.NextFrame(() =>
            {
                List<BacktoryUser> accounts = Accounts();
                if (accounts.Any(a => a.Username == Username))
                {
                    callback(BacktoryResponse<BacktoryUser>.Fail(409, "Conflict: username " + Username + " is taken."));
                    return;
                }
                BacktoryUser user = (BacktoryUser)MemberwiseClone();
                user.UserId = NewId();
                accounts.Add(user);
                Store(accounts, PlayerPrefs.GetString(CurrentKey, ""));
                callback(BacktoryResponse<BacktoryUser>.Ok(user));
            });
        }

        public void CompleteRegistrationInBackgrond(GuestCompletionParam param, Action<BacktoryResponse<BacktoryUser>> callback)
        {
            Engine.NextFrame(() =>
            {
                List<BacktoryUser> accounts = Accounts();
                BacktoryUser user = accounts.FirstOrDefault(a => a.UserId == UserId);
                if (user == null) { callback(BacktoryResponse<BacktoryUser>.Fail(404, "User not found.")); return; }
                if (accounts.Any(a => a.Username == param.NewUsername && a.UserId != UserId))
                {
                    callback(BacktoryResponse<BacktoryUser>.Fail(409, "Conflict: username " + param.NewUsername + " is taken."));
                    return;
                }
                user.FirstName = param.FirstName;
                user.LastName = param.LastName;
                user.Email = param.Email;
                user.Password = param.NewPassword;
                user.Username = param.NewUsername;
                Store(accounts, PlayerPrefs.GetString(CurrentKey, ""));
                callback(BacktoryResponse<BacktoryUser>.Ok(user));
            });
        }

        public void UpdateUserInBackground(Action<BacktoryResponse<BacktoryUser>> callback)
        {
            Engine.NextFrame(() =>
            {
                List<BacktoryUser> accounts = Accounts();
                BacktoryUser user = accounts.FirstOrDefault(a => a.UserId == UserId);
                if (user == null) { callback(BacktoryResponse<BacktoryUser>.Fail(404, "User not found.")); return; }
                if (accounts.Any(a => a.Username == Username && a.UserId != UserId))
                {
                    callback(BacktoryResponse<BacktoryUser>.Fail(409, "Conflict: username " + Username + " is taken."));
                    return;
                }
                user.FirstName = FirstName;
                user.LastName = LastName;
                user.Username = Username;
                user.Email = Email;
                user.PhoneNumber = PhoneNumber;
                user.Avatar = Avatar;
                Store(accounts, PlayerPrefs.GetString(CurrentKey, ""));
                callback(BacktoryResponse<BacktoryUser>.Ok(user));
            });
        }

        public void ChangePasswordInBackground(string oldPassword, string newPassword, Action<BacktoryResponse<object>> callback)
        {
            Engine.NextFrame(() =>
            {
                List<BacktoryUser> accounts = Accounts();
                BacktoryUser user = accounts.FirstOrDefault(a => a.UserId == UserId);
                if (user == null) { callback(BacktoryResponse<object>.Fail(404, "User not found.")); return; }
                if (user.Password != oldPassword) { callback(BacktoryResponse<object>.Fail(403, "Forbidden: old password is wrong.")); return; }
                user.Password = newPassword;
                Store(accounts, PlayerPrefs.GetString(CurrentKey, ""));
                callback(BacktoryResponse<object>.Ok(null));
            });
        }

        static List<BacktoryUser> Accounts()
        {
            string json = PlayerPrefs.GetString(AccountsKey, "");
            return json == "" ? new List<BacktoryUser>() : JsonSerializer.Deserialize<List<BacktoryUser>>(json);
        }

        static void Store(List<BacktoryUser> accounts, string currentUserId)
        {
            PlayerPrefs.SetString(AccountsKey, JsonSerializer.Serialize(accounts));
            PlayerPrefs.SetString(CurrentKey, currentUserId);
            PlayerPrefs.Save();
        }

        static string NewId() { return Guid.NewGuid().ToString("N"); }
    }
}
