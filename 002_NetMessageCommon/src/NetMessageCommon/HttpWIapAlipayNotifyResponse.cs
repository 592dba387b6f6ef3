/*
 * Defines the wire contract for a payment-notification reply as a plain property bag: protobuf-net
 * reads and writes it through the ProtoMember-tagged accessors, each backed only by its own
 * private field. Every member is marked required, so the serializer writes it even when it holds
 * its default value. The tag numbers 1 to 10 identify each field on the wire, not the property
 * names. Fields the class does not know are kept in extensionObject, so they survive a read and
 * rewrite.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
	[ProtoContract(Name = "HttpWIapAlipayNotifyResponse")]
	[Serializable]
	public class HttpWIapAlipayNotifyResponse : IExtensible
	{
		private string _userName;

		private long _userId;

		private int _serverId;

		private ShopChannelType _shopChannelType;

		private int _shopPackageId;

		private string _shopPackageName;

		private float _totalAmount;

		private bool _result;

		private string _failReason;

		private string _outTradeNo;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get
			{
				return _userName;
			}
			set
			{
				_userName = value;
			}
		}

		/// <summary>
		/// TwosComplement writes a plain varint, so small positive ids take one or two bytes while
		/// a negative id takes ten.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "userId", DataFormat = DataFormat.TwosComplement)]
		public long userId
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

		[ProtoMember(3, IsRequired = true, Name = "serverId", DataFormat = DataFormat.TwosComplement)]
		public int serverId
		{
			get
			{
				return _serverId;
			}
			set
			{
				_serverId = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "shopChannelType", DataFormat = DataFormat.TwosComplement)]
		public ShopChannelType shopChannelType
		{
			get
			{
				return _shopChannelType;
			}
			set
			{
				_shopChannelType = value;
			}
		}

		[ProtoMember(5, IsRequired = true, Name = "shopPackageId", DataFormat = DataFormat.TwosComplement)]
		public int shopPackageId
		{
			get
			{
				return _shopPackageId;
			}
			set
			{
				_shopPackageId = value;
			}
		}

		[ProtoMember(6, IsRequired = true, Name = "shopPackageName", DataFormat = DataFormat.Default)]
		public string shopPackageName
		{
			get
			{
				return _shopPackageName;
			}
			set
			{
				_shopPackageName = value;
			}
		}

		/// <summary>
		/// FixedSize writes the float as four bytes, so the amount keeps only single precision,
		/// about seven significant digits.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = "totalAmount", DataFormat = DataFormat.FixedSize)]
		public float totalAmount
		{
			get
			{
				return _totalAmount;
			}
			set
			{
				_totalAmount = value;
			}
		}

		[ProtoMember(8, IsRequired = true, Name = "result", DataFormat = DataFormat.Default)]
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

		[ProtoMember(9, IsRequired = true, Name = "failReason", DataFormat = DataFormat.Default)]
		public string failReason
		{
			get
			{
				return _failReason;
			}
			set
			{
				_failReason = value;
			}
		}

		[ProtoMember(10, IsRequired = true, Name = "outTradeNo", DataFormat = DataFormat.Default)]
		public string outTradeNo
		{
			get
			{
				return _outTradeNo;
			}
			set
			{
				_outTradeNo = value;
			}
		}

		/// <summary>
		/// Gives protobuf-net the lazily created store for unknown fields. With createIfMissing
		/// false it returns null until something has been stored.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
