// Namespaces that files import (`using`) but take no type from. Declaring them is enough for those
// usings to compile.
// GF.SimpleUIKit and BRIRETO.SimpleUIKit are imported for ISelectable and SingleSelector
// (MenuUICtrl, OrderUICtrl / SelectableBtn); those two types sit in namespace SolleVel, which all
// three files are in, so each of them finds the same types whichever of the two it imports.
namespace GF.UI { }
namespace GF.SimpleUIKit { }
namespace BRIRETO.SimpleUIKit { }
namespace BRIRETO.TencentCloud.Game.Server.Login { }
namespace BRIRETO.TencentCloud.Game.Server.Mall { }
namespace BRIRETO.TencentCloud.Game.Server.Personal { }
namespace BRIRETO.TencentCloud.Game.Server.Collect { }
namespace BRIRETO.TencentCloud.Game.Server.Home { }
namespace UIFrame { }
namespace UIKit { }
