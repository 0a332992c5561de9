/*
 * Enumerations for the login form's screens, dialogs, replies, icon kinds and the entries of its
 * edit menus.
 */
namespace Login
{
    public enum DisplayType
    {
        UserMenu,
        AdminMenu,
        AddUser,
        DeleteUserList,
        EditUserList,
        EditUser,
        Settings,
        SetAdminPassword
    }

    // The order indexes Global.DialogText.
    public enum DialogType
    {
        /// <summary>
        /// Nothing, at 0, pairs with the empty first text of Global.DialogText.
        /// </summary>
        Nothing,
        ShutdownPC,
        Exit,
        DeleteConfirm,
        CantDeleteDefaultUser,
        SaveChanges,
        UserAlreadyExists,
        UserLimitReached,
        NameFieldEmpty,
        PasswordsDontMatch,
        PressAKey
    }

    public enum DialogReplyType
    {
        Okay,
        Cancel
    }

    public enum DialogDisplayType
    {
        Okay,
        OkayCancel
    }

    public enum IconType
    {
        System,
        User,
        Avatar
    }

    /// <summary>
    /// Global's AddUserMenu, AdminPasswordMenu and SettingsMenu are built from these values, each
    /// ending in OkayCancel.
    /// </summary>
    public enum EntryType
    {
        Avatar,
        Name,
        Password,
        ConfirmPassword,
        OkayCancel,
        InputExit,
        InputUp,
        InputDown,
        InputLeft,
        InputRight,
        InputSelect,
        InputBack
    }
}
