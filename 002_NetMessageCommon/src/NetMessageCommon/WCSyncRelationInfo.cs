/*
 * Holds a userId and its RelationInfo entries. It has the same layout as the item and mail sync
 * messages, and the list is appended to on decode.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetMessageCommon 
{
	
	[Serializable, ProtoContract(Name=@"WCSyncRelationInfo")]
	public class WCSyncRelationInfo : IExtensible
	{
		public WCSyncRelationInfo() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
	
		/// <summary>
		/// Readonly field: callers can add or clear entries but cannot swap the list, and an empty
		/// list puts nothing under tag 2.
		/// </summary>
		private readonly List<RelationInfo> _relationInfos = new List<RelationInfo>();
		[ProtoMember(2, Name=@"relationInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<RelationInfo> relationInfos
		{
			get { return _relationInfos; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
