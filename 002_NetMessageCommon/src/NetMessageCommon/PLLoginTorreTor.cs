/*
 * Holds the next login message as a protobuf-net contract. It has the same user, token, device,
 * version and channel strings as CPLoginTorreTor, plus socketInfoGuid. Each property only reads or
 * writes its private field, and all are required, so every one is serialized even when empty. Tags
 * 1 to 8 are packed densely, which moves platform, socketInfoFlag, deviceUUID and gameVersion to
 * different numbers than in CPLoginTorreTor, while tags 12 to 14 stay the same.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
	[ProtoContract(Name = "PLLoginTorreTor")]
	[Serializable]
	public class PLLoginTorreTor : IExtensible
	{
		private string _userId;

		private string _channelUserId;

		private string _token;

		private string _platform;

		private string _socketInfoGuid;

		private string _socketInfoFlag;

		private string _deviceUUID;

		private string _gameVersion;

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

		/// <summary>
		/// platform is tag 4 here and in LPLoginTorreTor but tag 7 in CPLoginTorreTor. The Name
		/// argument does not affect the binary form, so only the number decides which field a byte
		/// stream fills.
		/// </summary>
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

		/// <summary>
		/// socketInfoGuid has no counterpart in CPLoginTorreTor; LPLoginTorreTor carries it under
		/// the same tag 5.
		/// </summary>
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
		/// Exposes the store protobuf-net uses for fields with unrecognized tags, created on first
		/// need, so those fields are written back out unchanged.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
