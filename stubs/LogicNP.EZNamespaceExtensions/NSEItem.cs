// Stand-in for EZNamespaceExtensions.Net (LogicNP, commercial, Windows shell only): an item of a
// namespace extension, as the shell asks it for its name, columns, icon and contents.
using System.IO;

namespace LogicNP.EZNamespaceExtensions
{
	public abstract class NSEItem
	{
		public abstract string GetDisplayName();

		public virtual string GetDisplayNameEx(DisplayNameFlags flags)
		{
			return GetDisplayName();
		}

		public abstract string GetInfoTip();

		public abstract NSEItemAttributes GetAttributes(NSEItemAttributes attributes);

		public abstract object GetColumnValue(ShellColumn column);

		public abstract int CompareTo(NSEItem otherItem, ShellColumn column);

		public abstract int[] GetXPTaskPaneColumnIndices();

		public abstract void Serialize(BinaryWriter writer);

		public abstract void GetIconFileAndIndex(GetIconFileAndIndexEventArgs e);

		public abstract bool OnChangeName(ChangeNameEventArgs e);

		public abstract bool IsValid();

		public abstract FileDescriptor GetFileDescriptor();

		/// <summary>The item's contents; none by default.</summary>
		public virtual Stream GetStream()
		{
			return null;
		}

		/// <summary>Leaves the thumbnail empty, so the shell shows the icon.</summary>
		public virtual void GetThumbnail(GetThumbnailEventArgs e)
		{
		}

		public virtual CachingPolicy GetThumbnailCachingPolicy()
		{
			return CachingPolicy.Default;
		}
	}
}
