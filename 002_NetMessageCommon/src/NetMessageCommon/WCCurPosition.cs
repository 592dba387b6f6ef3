/*
 * Gives a userId a target AccountPosition plus an isReloginToGame flag, and all three fields are
 * required. The position is an embedded message at tag 3, and the field starts out null until a
 * sender assigns it.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon 
{
	[Serializable, ProtoContract(Name=@"WCCurPosition")]
	public class WCCurPosition : IExtensible
	{
		public WCCurPosition() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		private bool _isReloginToGame;
		/// <summary>
		/// Always written, so false arrives as an explicit value.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"isReloginToGame", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool isReloginToGame
		{
			get { return _isReloginToGame; }
			set { _isReloginToGame = value; }
		}

		private AccountPosition _targetPosition;
		[ProtoMember(3, IsRequired = true, Name=@"targetPosition", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public AccountPosition targetPosition
		{
			get { return _targetPosition; }
			set { _targetPosition = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
