/*
 * Describes a match result for one user and game config. matched and failReason give the outcome,
 * inviteId and guid carry identifiers, and responseForMatchGame is a further flag. All seven
 * fields are required, so every one is written on each send.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"WCMatchGameInfo")]
	public class WCMatchGameInfo : IExtensible
	{
		public WCMatchGameInfo() {}
		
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

		private bool _matched;
		/// <summary>
		/// A bool goes on the wire as a varint of 0 or 1; because the field is required, false is
		/// sent rather than left out.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"matched", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool matched
		{
			get { return _matched; }
			set { _matched = value; }
		}

		private string _failReason;
		[ProtoMember(4, IsRequired = true, Name=@"failReason", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string failReason
		{
			get { return _failReason; }
			set { _failReason = value; }
		}

		private int _inviteId;
		/// <summary>
		/// Plain TwosComplement varint: ids 0 to 127 take one byte, 128 takes two, and a negative
		/// id takes ten.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"inviteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int inviteId
		{
			get { return _inviteId; }
			set { _inviteId = value; }
		}

		private string _guid;
		/// <summary>
		/// Both string fields start null when the object is built with the default constructor.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name=@"guid", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		private bool _responseForMatchGame;
		/// <summary>
		/// Tag 7 is the highest in use. A new field needs an unused tag, and readers without it
		/// keep that field in extensionObject.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name=@"responseForMatchGame", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool responseForMatchGame
		{
			get { return _responseForMatchGame; }
			set { _responseForMatchGame = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
