/*
 * Carries a channel user's login request as a protobuf-net contract of ten string fields. Each
 * field is a tagged property over a private field, with no logic of its own. All members are
 * required, so each is written even when empty. Tags run 1 to 7 and then jump to 12, leaving 8 to
 * 11 unused. channelLabel, productCode and channelCode use the same tags 12 to 14 as
 * PLLoginTorreTor and LPLoginTorreTor.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
	[ProtoContract(Name = "CPLoginTorreTor")]
	[Serializable]
	public class CPLoginTorreTor : IExtensible
	{
		private string _userId;

		private string _channelUserId;

		private string _token;

		private string _socketInfoFlag;

		private string _deviceUUID;

		private string _gameVersion;

		private string _platform;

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
		/// socketInfoFlag is tag 4 here but tag 6 in PLLoginTorreTor and LPLoginTorreTor, so
		/// copying between these messages has to go by property, not by tag number.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = "socketInfoFlag", DataFormat = DataFormat.Default)]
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

		[ProtoMember(5, IsRequired = true, Name = "deviceUUID", DataFormat = DataFormat.Default)]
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

		[ProtoMember(6, IsRequired = true, Name = "gameVersion", DataFormat = DataFormat.Default)]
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

		[ProtoMember(7, IsRequired = true, Name = "platform", DataFormat = DataFormat.Default)]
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
		/// Any field added to this message needs a tag outside 1 to 7 and 12 to 14, since peers
		/// match fields by number and would read a reused tag as the field that already owns it.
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
		/// Uses the same unknown-field hook as the other messages. Fields with tags this class
		/// lacks, such as 8 to 11 if a peer sends them, are kept here rather than dropped.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
