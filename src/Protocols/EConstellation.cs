/*
 * Lists the twelve zodiac signs after None, which is the zero default value.
 */
namespace Protocols
{
    public enum EConstellation
    {
        None,
        Aries,
        Taurus,
        Gemini,
        Cancer,
        Leo,
        Virgo,
        Libra,
        Scorpio,
        Sagittarius,
        Capricorn,
        Aquarius,
        Pisces,
    }
}
