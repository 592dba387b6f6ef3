/*
 * Reply to CWRoomList: the run-time state of each room (game config), and whether it was
 * broadcast to every player rather than asked for.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"PCRoomList")]
	public class PCRoomList : IExtensible
	{
		private IExtension extensionObject;
	
		private bool _boardcast;
		[ProtoMember(1, IsRequired = true, Name=@"boardcast", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool boardcast
		{
			get { return _boardcast; }
			set { _boardcast = value; }
		}

		/// <summary>
		/// Getter-only, so deserializing appends into this same list; an empty list writes nothing
		/// to the wire.
		/// </summary>
		private readonly List<GameConfigRunTimeInfo> _gameConfigRunTimeInfos = new List<GameConfigRunTimeInfo>();
		[ProtoMember(2, Name=@"gameConfigRunTimeInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<GameConfigRunTimeInfo> gameConfigRunTimeInfos
		{
			get { return _gameConfigRunTimeInfos; }
		}
	

		/// <summary>
		/// Fields under tags this contract does not declare are kept here, created on first request
		/// when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
