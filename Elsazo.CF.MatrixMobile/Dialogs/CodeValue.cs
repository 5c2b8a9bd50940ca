namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// An item of a drop-down list: Code is the text shown, Value the id behind it.
    /// </summary>
    public class CodeValue
    {
        private string m_Code;
        private string m_Value;

        public CodeValue(string code, string value)
        {
            m_Code = code;
            m_Value = value;
        }

        public string Code { get { return m_Code; } }
        public string Value { get { return m_Value; } }

        public override string ToString()
        {
            return m_Code;
        }
    }
}
