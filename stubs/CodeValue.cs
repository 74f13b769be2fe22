// Stand-in for the maker's Elsazo.CF.Configuration.CodeValue: a display text (Code) and its value.
namespace Elsazo.CF.Configuration
{
    public class CodeValue
    {
        public CodeValue(string code, string value)
        {
            Code = code;
            Value = value;
        }

        public string Code { get; set; }
        public string Value { get; set; }
    }
}
