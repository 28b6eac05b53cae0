// LoginLogic's using names this namespace; nothing of it is called.
namespace Module.Log
{
}
