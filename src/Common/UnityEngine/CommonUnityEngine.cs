// Named by ModelInfo's using directive; nothing in it is called.
namespace Common.UnityEngine
{
}
