/*
 * Carries the login outcome as a protobuf-net contract: every field of PLLoginTorreTor under the
 * same tags, with result, reason and proxyServerId filling the free tags 9 to 11. Because the
 * shared fields keep their numbers, the request fields line up one to one with those of
 * PLLoginTorreTor. All members are required, so each is written even when unset. The properties
 * hold no logic beyond their backing fields.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
	[ProtoContract(Name = "LPLoginTorreTor")]
	[Serializable]
	public class LPLoginTorreTor : IExtensible
	{
		private string _userId;

		private string _channelUserId;

		private string _token;

		private string _platform;

		private string _socketInfoGuid;

		private string _socketInfoFlag;

		private string _deviceUUID;

		private string _gameVersion;

		private bool _result;

		private string _reason;

		private int _proxyServerId;

		private string _channelLabel;

		private string _productCode;

		private string _channelCode;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "userId", DataFormat = DataFormat.Default)]
		public string userId
		{
			get
			{
				return _userId;
			}
			set
			{
				_userId = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "channelUserId", DataFormat = DataFormat.Default)]
		public string channelUserId
		{
			get
			{
				return _channelUserId;
			}
			set
			{
				_channelUserId = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "token", DataFormat = DataFormat.Default)]
		public string token
		{
			get
			{
				return _token;
			}
			set
			{
				_token = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "platform", DataFormat = DataFormat.Default)]
		public string platform
		{
			get
			{
				return _platform;
			}
			set
			{
				_platform = value;
			}
		}

		[ProtoMember(5, IsRequired = true, Name = "socketInfoGuid", DataFormat = DataFormat.Default)]
		public string socketInfoGuid
		{
			get
			{
				return _socketInfoGuid;
			}
			set
			{
				_socketInfoGuid = value;
			}
		}

		[ProtoMember(6, IsRequired = true, Name = "socketInfoFlag", DataFormat = DataFormat.Default)]
		public string socketInfoFlag
		{
			get
			{
				return _socketInfoFlag;
			}
			set
			{
				_socketInfoFlag = value;
			}
		}

		[ProtoMember(7, IsRequired = true, Name = "deviceUUID", DataFormat = DataFormat.Default)]
		public string deviceUUID
		{
			get
			{
				return _deviceUUID;
			}
			set
			{
				_deviceUUID = value;
			}
		}

		[ProtoMember(8, IsRequired = true, Name = "gameVersion", DataFormat = DataFormat.Default)]
		public string gameVersion
		{
			get
			{
				return _gameVersion;
			}
			set
			{
				_gameVersion = value;
			}
		}

		/// <summary>
		/// Written as a varint 0 or 1. Since the member is required, an unset result still goes out
		/// as false.
		/// </summary>
		[ProtoMember(9, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}

		/// <summary>
		/// reason is a plain string with no tie to result in this class; nothing here checks
		/// whether it is set or empty for either outcome.
		/// </summary>
		[ProtoMember(10, IsRequired = true, Name = "reason", DataFormat = DataFormat.Default)]
		public string reason
		{
			get
			{
				return _reason;
			}
			set
			{
				_reason = value;
			}
		}

		/// <summary>
		/// proxyServerId uses TwosComplement, so it is a plain varint: an id of 3 takes one byte,
		/// while a negative id would take ten.
		/// </summary>
		[ProtoMember(11, IsRequired = true, Name = "proxyServerId", DataFormat = DataFormat.TwosComplement)]
		public int proxyServerId
		{
			get
			{
				return _proxyServerId;
			}
			set
			{
				_proxyServerId = value;
			}
		}

		/// <summary>
		/// Tags 12 to 14 are the same in all three login messages, so these channel fields line up
		/// across CPLoginTorreTor, PLLoginTorreTor and this class.
		/// </summary>
		[ProtoMember(12, IsRequired = true, Name = "channelLabel", DataFormat = DataFormat.Default)]
		public string channelLabel
		{
			get
			{
				return _channelLabel;
			}
			set
			{
				_channelLabel = value;
			}
		}

		[ProtoMember(13, IsRequired = true, Name = "productCode", DataFormat = DataFormat.Default)]
		public string productCode
		{
			get
			{
				return _productCode;
			}
			set
			{
				_productCode = value;
			}
		}

		[ProtoMember(14, IsRequired = true, Name = "channelCode", DataFormat = DataFormat.Default)]
		public string channelCode
		{
			get
			{
				return _channelCode;
			}
			set
			{
				_channelCode = value;
			}
		}

		/// <summary>
		/// Returns this instance's unknown-field store, creating it only when createIfMissing is
		/// true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
