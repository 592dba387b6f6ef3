/*
 * Carries a list of GameConfigRunTimeInfo entries as one protobuf message, under tag 2 alone.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"CWImportCommon")]
	public class CWImportCommon : IExtensible
	{
		private IExtension extensionObject;
	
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
