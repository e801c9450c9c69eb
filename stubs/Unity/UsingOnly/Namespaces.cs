// Stand-in: namespaces of the Mapbox SDK and SimpleJSON that the scripts name only in using lines.
// They hold nothing the scripts call, so they are declared empty and compiled with the scripts.
namespace Mapbox.Map { }
namespace Mapbox.Unity.MeshGeneration.Factories { }
namespace SimpleJSON { }
