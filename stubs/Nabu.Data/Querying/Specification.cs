// Remplaçant de Nabu.Data (bibliothèque de l'éditeur, servie par aucun registre).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Nabu.Data.Querying
{
    /// <summary>
    /// Critère et inclusions d'une requête sur les entités de type T.
    /// </summary>
    public class Specification<T>
    {
        public Specification()
        {
        }

        public Specification(Expression<Func<T, bool>> criteria)
        {
            Criteria = criteria;
        }

        public Expression<Func<T, bool>> Criteria { get; }

        public List<LambdaExpression> Includes { get; } = new List<LambdaExpression>();

        /// <summary>
        /// Ajoute une propriété de navigation à charger avec l'entité.
        /// </summary>
        /// <param name="include">la propriété à charger.</param>
        /// <param name="flag">option de Nabu.Data que le service passe à false : sans effet ici.</param>
        public void Include<TProperty>(Expression<Func<T, TProperty>> include, bool flag)
        {
            Includes.Add(include);
        }
    }
}
