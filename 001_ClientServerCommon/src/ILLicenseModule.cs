/// <summary>
/// Declares an empty class that is internal by default, with no members or behavior.
/// </summary>
class ILLicenseModule
{
}
