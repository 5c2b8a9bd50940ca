using System;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobile
{
    /// <summary>
    /// What the ReasonComment dialog is given and returns: the kind of time ("ETA" or "ETD"), the
    /// time itself, the stop, and the reason code and comment chosen (a code of 0 or less means none).
    /// </summary>
    public class ReasonCommentObject
    {
        private string m_RCRESPTYPE;
        private DateTime m_RCDATETIME;
        private Stop m_stop;
        private string m_RCCOMMENT;
        private int m_RCREASONCODE = -1;

        public string RCRESPTYPE { get { return m_RCRESPTYPE; } set { m_RCRESPTYPE = value; } }
        public DateTime RCDATETIME { get { return m_RCDATETIME; } set { m_RCDATETIME = value; } }
        public Stop stop { get { return m_stop; } set { m_stop = value; } }
        public string RCCOMMENT { get { return m_RCCOMMENT; } set { m_RCCOMMENT = value; } }
        public int RCREASONCODE { get { return m_RCREASONCODE; } set { m_RCREASONCODE = value; } }
    }
}
