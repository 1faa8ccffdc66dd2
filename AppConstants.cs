/*
 * String keys shared across scenes: a stored count for the rating prompt, keys named for unlocking
 * content, an ads-free check and a first-run flag.
 */
using UnityEngine;

public class AppConstants : MonoBehaviour 
{
    /// <summary>
    /// MainMenu uses this as the PlayerPrefs key for the load count that triggers the rating
    /// dialog.
    /// </summary>
    public const string RATING_DIALOG="rating_dialog";

    public const string UnlockAll="UnlockAll";
    public const string Unlock_Expressions="Unlock_Expressions";
    public const string Unlock_Presents="Unlock_Presents";
    public const string Unlock_Glitter="Unlock_Glitter";
    public const string Unlock_Patterns="Unlock_Patterns";
	public const string Unlock_Ribbons="Unlock_Ribbons";
	public const string Unlock_Stickers="Unlock_Stickers";
	public const string Unlock_Background="Unlock_Background";

	public const string CHECK_ADS_FREE="CHECK_ADS_FREE";


	public const string IS_FIRST_TIME="isFirstTime";
}
