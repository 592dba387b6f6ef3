/*
 * Reports matchmaking progress for one user and game config as a signedUpPlayerCount. The first
 * two fields match CWCancelMatchGame and WCMatchGameInfo in tag and type.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"WCMatchGameProgressing")]
	public class WCMatchGameProgressing : IExtensible
	{
		public WCMatchGameProgressing() {}
		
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

		private int _signedUpPlayerCount;
		/// <summary>
		/// Plain varint: a count of 3 takes one byte, 300 takes two, and a negative count would
		/// take ten.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"signedUpPlayerCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int signedUpPlayerCount
		{
			get { return _signedUpPlayerCount; }
			set { _signedUpPlayerCount = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
