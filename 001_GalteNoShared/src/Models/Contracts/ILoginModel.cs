namespace GalteNo.Shared.Models.Contracts
{
    /// <summary>
    /// What a login request carries to ILoginWebService.Login.
    /// </summary>
    public interface ILoginModel
    {
    }
}
