// Namespaces that a `using` names and no type fills.
namespace Pridevex.PCController.Forms { }
namespace Pridevex.PCController.Controllers.CommandClassesControllers { }
namespace Pridevex.PCController.DeviceActions { }
namespace Pridevex.PCController.Controls.DeviceActionsViewForms { }
namespace BraraNix.ZWave.COMMDAO { }
