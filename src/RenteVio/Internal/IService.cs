namespace RenteVio.Internal
{
    /// <summary>
    /// Marks a type that <see cref="RenteVio.Internal.DataBank.ServiceProvider{T}"/> and
    /// <see cref="RenteVio.Internal.DataBank.Service{T}"/> can hold.
    /// </summary>
    public interface IService
    {
    }
}
