/*
 * Reports the result of a cancel. userId and gameConfigId sit at tags 1 and 2, as in
 * CWCancelMatchGame, and the cancelled flag and failReason follow at tags 3 and 4.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"WCCancelMatchGame")]
	public class WCCancelMatchGame : IExtensible
	{
		public WCCancelMatchGame() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		private int _gameConfigId;
		[ProtoMember(2, IsRequired = true, Name=@"gameConfigId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int gameConfigId
		{
			get { return _gameConfigId; }
			set { _gameConfigId = value; }
		}

		private bool _cancelled;
		/// <summary>
		/// Required, so false is still written and the receiver sees an explicit false rather than
		/// an absent field.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"cancelled", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool cancelled
		{
			get { return _cancelled; }
			set { _cancelled = value; }
		}

		/// <summary>
		/// No initializer, so a reply built with the default constructor holds null here until
		/// failReason is set.
		/// </summary>
		private string _failReason;
		[ProtoMember(4, IsRequired = true, Name=@"failReason", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string failReason
		{
			get { return _failReason; }
			set { _failReason = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
