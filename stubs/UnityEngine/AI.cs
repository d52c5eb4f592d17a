// Stand-in for the Unity engine's navigation namespace, which AICarNew names but does not use.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
