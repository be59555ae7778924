// Remplaçant de Nabu.Data (bibliothèque de l'éditeur, servie par aucun registre).
namespace Nabu.Data.Models
{
    /// <summary>
    /// Entité persistée, identifiée par son id.
    /// </summary>
    public interface IEntity
    {
        string Id { get; set; }
    }
}
