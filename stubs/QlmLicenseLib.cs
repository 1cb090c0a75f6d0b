// Stand-in for the licence library (namespace QlmLicenseLib): AppManager.cs imports it and calls
// nothing from it, so this one empty type only lets the import resolve. It makes and passes no check.
namespace QlmLicenseLib
{
    public class QlmLicense { }
}
