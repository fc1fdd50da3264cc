/*
 * Stand-in for the parts of the client engine that the server's files import and use nothing
 * from: the namespaces are declared, nothing more.
 */
namespace Torlelix.Chat { }
namespace Torlelix.Entities.Passive { }
namespace Torlelix.Entities.Hostile { }
namespace Torlelix.Generation { }
namespace Torlelix.Lighting { }
namespace Torlelix.Data.Storage.Management { }
namespace Torlelix.Data.Voxel { }
namespace Drifture.Net { }
