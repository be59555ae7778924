/*
 * Runs the example end to end. It seeds the store, resolves one service from a scope, and calls
 * the string-named operations with Example as the assembly, printing each result as indented JSON.
 */
using System;
using com.evrivo.lib.parametrages.Back.Services.Interfaces;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using Example;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

// L'application : ses données, puis les six opérations appelées par nom de type et d'assembly, comme une API web.
var provider = ExampleServices.Create("exemple");
ExampleServices.Seed(provider);

var service = provider.CreateScope().ServiceProvider.GetRequiredService<IParameterBackService>();
void Print(string title, object value) => Console.WriteLine($"{title} :\n{JsonConvert.SerializeObject(value, Formatting.Indented)}");

Print("Entête", service.GetParameterHeader("Example.Product", "Example"));
Print("Liste", await service.GetParameterEntities("Product", "Example"));
Print("Valeurs de la liste Catégorie", await service.GetSelectValues("Product", "Example", "Catégorie"));
// The JSON has no Id, so this call adds Bureau. The next call carries Id stylo, so it updates that
// product to Stylo bleu with a stock of 35.
await service.AddOrUpdate("Product", "Example", "{\"Name\":\"Bureau\",\"CategoryId\":\"mobilier\",\"Stock\":1}");
await service.AddOrUpdate("Product", "Example", "{\"Id\":\"stylo\",\"Name\":\"Stylo bleu\",\"CategoryId\":\"fournitures\",\"Stock\":35}");
// carnet has a stock of 0, so ProductChecker lets it go. The tests show that deleting stylo, which
// still has stock, throws ParametrableDeleteException.
await service.Delete("Product", "Example", "carnet");
Print("Liste après un ajout, une modification et une suppression", await service.GetParameterEntities("Product", "Example"));
try
{
    // An empty Name fails the ParameterRequired check on Product.Name, so the add throws and the
    // catch prints the message.
    await service.AddOrUpdate("Product", "Example", "{\"Name\":\"\",\"CategoryId\":\"mobilier\"}");
}
catch (ParametrableRequiredException ex)
{
    Console.WriteLine("Ajout refusé : " + ex.Message);
}
