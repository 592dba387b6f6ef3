/*
 * Names a user and a game config as two required varint fields; WCCancelMatchGame answers with the
 * same two fields at the same tags, plus the outcome.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"CWCancelMatchGame")]
	public class CWCancelMatchGame : IExtensible
	{
		public CWCancelMatchGame() {}
		
		private long _userId;
		/// <summary>
		/// IsRequired makes the field always written, even when 0; TwosComplement uses plain
		/// varints, so a negative id such as -1 takes ten bytes.
		/// </summary>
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
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
