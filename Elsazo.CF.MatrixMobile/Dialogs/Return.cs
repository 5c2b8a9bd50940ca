namespace Elsazo.CF.MatrixMobile.Dialogs
{
    /// <summary>
    /// A part return at the current stop. It is taken like an unplanned return (return order number,
    /// customer, ship-to and packages) into StopDetails.m_ReturnShipment, which the departure sends.
    /// </summary>
    public class Return : ReturnShipment
    {
        public Return()
        {
            this.Name = "Return";
            this.Text = "Part Return";
        }
    }
}
