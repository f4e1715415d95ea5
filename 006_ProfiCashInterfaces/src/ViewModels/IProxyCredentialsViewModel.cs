/*
 * Declares a proxy credentials dialog whose Init takes a callback of a bool and two strings, with
 * settable Username and Password.
 */
using System;
using ProfiCash.Interfaces.ViewModels.Base;

namespace ProfiCash.Interfaces.ViewModels;

public interface IProxyCredentialsViewModel : IDialogViewModel
{
    void Init(Action<bool, string,string> credentialsEnteredCallback);
    bool IsUsernameSet { get; }
    string Username { get; set; }
    string Password { get; set; }
}
