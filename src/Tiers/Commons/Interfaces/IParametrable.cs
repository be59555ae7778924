using Nabu.Data.Models;

namespace com.evrivo.lib.parametrages.Commons.Interfaces
{
    /// <summary>
    /// Entité administrable par le service de paramétrage.
    /// </summary>
    public interface IParametrable : IEntity
    {
    }
}
