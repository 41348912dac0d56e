/*
 * Credit card brands, with InvalidFormat at 0 as the default value and Unknown last at 9.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum CreditCardType
    {
        InvalidFormat = 0,
        DinersClub = 1,
        Visa = 2,
        MasterCard = 3,
        CarteBlanche = 4,
        Discover = 5,
        AmericanExpress = 6,
        EnRoute = 7,
        Jcb = 8,
        Unknown = 9
    }
}
