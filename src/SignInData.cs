/*
 * Lazily created single holder of the player's sign-in list.
 */
using System.Collections.Generic;

/// <summary>
/// The player's sign-in days.
/// </summary>
public class SignInData
{
    private static SignInData s_Instance = null;
    public static SignInData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new SignInData();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// readonly fixes the list reference, not its contents; other code adds entries to it and
    /// clears it.
    /// </summary>
    public readonly List<int> SignInRecords = new List<int>();
}
