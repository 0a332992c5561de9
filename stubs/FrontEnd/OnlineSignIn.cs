// Stand-in for the online service's sign-in (a sign-in service that can't be had here): it always
// refuses, so the front end stays signed out and sends no ratings, play times or lists. Members are
// those the front end calls (MainForm.Services, the login thread di).

internal static class OnlineSignIn
{
    /// <summary>Signs the user in with the hardware report; refused.</summary>
    public static bool a(string user, string password, EmulatorConfig.TState hardware) => false;
}
