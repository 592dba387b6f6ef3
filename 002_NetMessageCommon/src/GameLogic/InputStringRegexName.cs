/*
 * The patterns InputStringValidation.ValidateContentByRegex checks user input against. Each is
 * anchored at both ends, because the check itself is not; the lengths are checked apart, by
 * InputStringLimitLen.
 */
namespace GameLogic
{
    class InputStringRegexName
    {
        public static readonly string Number = @"^[0-9]+$";
        public static readonly string UserName = @"^[A-Za-z0-9_]+$"; // 字母、数字、下划线
        public static readonly string Email = @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\.[A-Za-z]+$";
        public static readonly string Password = @"^[\x21-\x7E]+$"; // 可见ASCII字符, 不含空格
        public static readonly string NickName = @"^[\u4e00-\u9fa5A-Za-z0-9_]+$"; // 汉字、字母、数字、下划线
        public static readonly string PhoneNumber = @"^1[0-9]{10}$"; // 11位手机号
    }
}
