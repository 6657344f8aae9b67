// Stands in for the COM interop assembly ActiveDs (Active Directory Service Interfaces): the ADS_USER_FLAG values 002 uses.
namespace ActiveDs
{
    public enum ADS_USER_FLAG
    {
        ADS_UF_NORMAL_ACCOUNT = 0x200,
        ADS_UF_DONT_EXPIRE_PASSWD = 0x10000
    }
}
