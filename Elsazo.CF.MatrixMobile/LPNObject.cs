/*
 * Holds a single LPN identifier string, given at construction and changeable later. DealerObject
 * keeps a list of these per dealer.
 */
using System;

namespace Elsazo.CF.MatrixMobile
{
    public class LPNObject
    {
        private String m_LPNId;

        public LPNObject(String LPNId)
        {
            m_LPNId = LPNId;
        }

        public String LPNId
        {
            get { return m_LPNId; }
            set { m_LPNId = value; }
        }
    }
}
