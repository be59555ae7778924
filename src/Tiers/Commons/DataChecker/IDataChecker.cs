using System.Collections.Generic;
using System.Threading.Tasks;

namespace com.evrivo.lib.parametrages.Commons.DataChecker
{
    /// <summary>
    /// Vérificateur, fourni par l'application, des enregistrements d'une entité qui ne peuvent pas être supprimés.
    /// </summary>
    /// <typeparam name="T">le type de l'entité.</typeparam>
    public interface IDataChecker<T>
    {
        /// <summary>
        /// Retourne les ids qui ne peuvent pas être supprimés.
        /// </summary>
        /// <param name="ids">les ids à vérifier, ou null pour tous les enregistrements.</param>
        Task<List<string>> GetNonDeletable(List<string> ids);
    }
}
