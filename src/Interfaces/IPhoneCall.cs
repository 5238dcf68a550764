/*
 * Declares quick-call methods, overloaded for a string number or any object.
 */
namespace QuadaRo.Interfaces
{
   public interface IPhoneCall
    {
        void MakeQuickCall(string PhoneNumber);

        void MakeQuickCall(object p);
    }

}
