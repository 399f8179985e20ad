// Stand-in for the Boo and UnityScript runtimes that Unity's script converter leaves imported:
// CameraShake, EndMenu, Enemy, EnemyBullet and HomingLaser name these namespaces and use nothing in them.
namespace Boo.Lang { }
namespace Boo.Lang.Runtime { }
namespace Boo.Lang.Runtime.DynamicDispatching { }
namespace UnityScript.Lang { }
