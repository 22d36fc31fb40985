using System.Runtime.Serialization;

namespace Launcher.Extensions
{
	/// <summary>
	///   Data used to transfering extensions.
	/// </summary>
	[DataContract]
	// ReSharper disable once InconsistentNaming
	class TransferData
	{
		#region Constructor

		#endregion

		#region Properties

		/// <summary>
		///   Folder where to transfer to
		/// </summary>
		[DataMember]
		public string NewFolderPath { get; set; }

		/// <summary>
		///   Folder of the last transferred extensions (if stage is 2).
		/// </summary>
		[DataMember]
		public string LastFolder { get; set; }

		/// <summary>
		///   Publish id of the last transferred extension (if stage is 2).
		/// </summary>
		[DataMember]
		public ulong LastExtensionId { get; set; }

		/// <summary>
		///   Stage of transferring
		/// </summary>
		[DataMember]
		public int Stage { get; set; }

		#endregion
	}
}
