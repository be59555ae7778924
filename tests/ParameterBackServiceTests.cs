/*
 * xUnit tests of the parameter service, run against the example application. xUnit creates a new
 * instance for each test, so each test builds its own provider over an in-memory database named by
 * a new Guid. Every test therefore starts from the same two categories and three products and
 * never sees another test's writes. The service is resolved once from one scope, while Stored
 * reads through a fresh scope and context, so assertions see only what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using com.evrivo.lib.parametrages.Back.Services.Interfaces;
using com.evrivo.lib.parametrages.Commons.DataObjects;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using Example;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Les six opérations du service, appelées par nom de type et d'assembly sur une base neuve à chaque test.
    /// </summary>
    public class ParameterBackServiceTests
    {
        private const string AssemblyName = "Example";
        private readonly ServiceProvider _provider = ExampleServices.Create(Guid.NewGuid().ToString());
        private readonly IParameterBackService _service;

        public ParameterBackServiceTests()
        {
            ExampleServices.Seed(_provider);
            _service = _provider.CreateScope().ServiceProvider.GetRequiredService<IParameterBackService>();
        }

        private List<Product> Stored()
        {
            using var scope = _provider.CreateScope();
            return scope.ServiceProvider.GetRequiredService<DbContext>().Set<Product>().ToList();
        }

        private Task Save(string json)
        {
            return _service.AddOrUpdate("Product", AssemblyName, json);
        }

        [Fact]
        public void Header_GivesColumnsRightsAndChildren()
        {
            var header = _service.GetParameterHeader("Example.Product", AssemblyName);
            // The expected order follows Product's ParameterEdit properties. Id and the Category
            // navigation carry no ParameterEdit and are expected to be absent.
            Assert.Equal(new[] { "Nom", "Catégorie", "Stock", "Notice" }, header.EntityHeaders.Select(h => h.Name));
            Assert.Equal(new[] { true, false, false, false }, header.EntityHeaders.Select(h => h.IsRequired));
            // A column without ParameterDocType is expected to report *. Notice's pdf and docx are
            // expected joined with a comma.
            Assert.Equal(new[] { "*", "*", "*", "pdf,docx" }, header.EntityHeaders.Select(h => h.DocTypes));
            Assert.True(header.Addable && header.Deletable);

            // Category is named by its simple name here. It has neither ParameterAdd nor
            // ParameterDelete, and its ParameterHierarchy is expected in ChildsData, keyed by the
            // child type name with the foreign key as the value.
            var category = _service.GetParameterHeader("Category", AssemblyName);
            Assert.False(category.Addable || category.Deletable);
            Assert.Equal("CategoryId", category.ChildsData["Example.Product"]);
        }

        [Fact]
        public async Task List_GivesFieldsLinkedDisplayAndDeletability()
        {
            // The string-named overload returns object, so the test casts it to the generic result
            // for Product.
            var list = (ParameterEntitiesData<Product>)await _service.GetParameterEntities("Product", AssemblyName);
            var stylo = list.Datas.Single(d => d.Data.Id == "stylo");
            Assert.Equal(40, stylo.Data.Stock);
            // ForeignData is keyed by the column's display name, and its value is the Label of the
            // linked category.
            Assert.Equal("Fournitures", stylo.ForeignData["Catégorie"]);
            // stylo has a stock of 40, so ProductChecker makes it non-deletable. carnet has 0, so
            // it can be deleted.
            Assert.False(stylo.CanBeDeleted);
            Assert.True(list.Datas.Single(d => d.Data.Id == "carnet").CanBeDeleted);
        }

        [Fact]
        public async Task SelectValues_GiveEachLinkedRecord()
        {
            // The field is named by its display name, Catégorie, not its property name. Each
            // category id maps to its Label.
            var values = await _service.GetSelectValues("Product", AssemblyName, "Catégorie");
            Assert.Equal(new Dictionary<string, string> { ["fournitures"] = "Fournitures", ["mobilier"] = "Mobilier" }, values);
        }

        [Fact]
        public async Task Add_StoresUnderNewId()
        {
            await Save("{\"Name\":\"Bureau\",\"CategoryId\":\"mobilier\"}");
            // The JSON carries no Id, so the test only expects a non-empty Id to be assigned on
            // insert.
            Assert.False(string.IsNullOrEmpty(Stored().Single(p => p.Name == "Bureau").Id));
        }

        [Fact]
        public async Task Update_ChangesEditedFields()
        {
            await Save("{\"Id\":\"stylo\",\"Name\":\"Stylo bleu\",\"CategoryId\":\"mobilier\",\"Stock\":5}");
            var stylo = Stored().Single(p => p.Id == "stylo");
            Assert.Equal(("Stylo bleu", "mobilier", 5), (stylo.Name, stylo.CategoryId, stylo.Stock));
        }

        [Fact]
        public async Task Delete_RemovesFromStore()
        {
            await _service.Delete("Product", AssemblyName, "carnet");
            Assert.DoesNotContain(Stored(), p => p.Id == "carnet");
        }

        [Fact]
        public async Task EmptyRequiredField_IsRefused()
        {
            // An empty string, not only a missing value, is expected to fail the required check.
            // The count stays at the seeded 3.
            await Assert.ThrowsAsync<ParametrableRequiredException>(() => Save("{\"Name\":\"\",\"CategoryId\":\"mobilier\"}"));
            Assert.Equal(3, Stored().Count);
        }

        [Fact]
        public async Task UniqueGroup_RefusesOnlyAFullClash()
        {
            // Stylo already exists in fournitures, so the whole group 1 pair clashes. Stylo in
            // mobilier differs on CategoryId and is accepted. Saving carnet under its own Id does
            // not clash with itself. The count goes from 3 to 4, since only the mobilier Stylo
            // adds a row.
            await Assert.ThrowsAsync<ParametrableUniqueFieldException>(() => Save("{\"Name\":\"Stylo\",\"CategoryId\":\"fournitures\"}"));
            await Save("{\"Name\":\"Stylo\",\"CategoryId\":\"mobilier\"}");
            await Save("{\"Id\":\"carnet\",\"Name\":\"Carnet\",\"CategoryId\":\"fournitures\"}");
            Assert.Equal(4, Stored().Count);
        }

        [Fact]
        public async Task Add_IsRefusedWithoutParameterAdd()
        {
            // Category lacks ParameterAdd, so the add is expected to fail as a configuration error
            // rather than a validation error.
            await Assert.ThrowsAsync<ParametrableConfigurationException>(
                () => _service.AddOrUpdate("Category", AssemblyName, "{\"Label\":\"Papeterie\"}"));
        }

        [Fact]
        public async Task Delete_IsRefusedWhereNotAllowed()
        {
            // Three distinct cases. stylo has stock, so ProductChecker blocks it. Category lacks
            // ParameterDelete. Unchecked, from the Tests assembly, has ParameterDelete but no
            // IDataChecker registered.
            await Assert.ThrowsAsync<ParametrableDeleteException>(() => _service.Delete("Product", AssemblyName, "stylo"));
            await Assert.ThrowsAsync<ParametrableConfigurationException>(() => _service.Delete("Category", AssemblyName, "mobilier"));
            await Assert.ThrowsAsync<ParametrableConfigurationException>(() => _service.Delete("Unchecked", "Tests", "inconnu"));
            Assert.Contains(Stored(), p => p.Id == "stylo");
        }

        [Fact]
        public async Task UnknownNames_AreConfigurationErrors()
        {
            // An unknown display name and an unknown type name are both expected to raise a
            // configuration error.
            await Assert.ThrowsAsync<ParametrableConfigurationException>(() => _service.GetSelectValues("Product", AssemblyName, "Inconnu"));
            Assert.Throws<ParametrableConfigurationException>(() => _service.GetParameterHeader("Inconnu", AssemblyName));
        }
    }
}
