class ILLicenseModule
{
}
