using Soomla.Store;

namespace Soomla
{
	/// <summary>
	/// The store's goods, one a store page, indexed by the buy button's tag. Their item ids are the
	/// unlock keys of AppConstants in their order there.
	/// </summary>
	public class SoomlaTest
	{
		public static VirtualItem[] goods =
		{
			new VirtualItem(AppConstants.UnlockAll),
			new VirtualItem(AppConstants.Unlock_Expressions),
			new VirtualItem(AppConstants.Unlock_Presents),
			new VirtualItem(AppConstants.Unlock_Glitter),
			new VirtualItem(AppConstants.Unlock_Patterns),
			new VirtualItem(AppConstants.Unlock_Ribbons),
			new VirtualItem(AppConstants.Unlock_Stickers),
			new VirtualItem(AppConstants.Unlock_Background),
		};
	}
}
