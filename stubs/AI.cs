// Stand-in for Unity's AI module: a NavMeshAgent that the engine moves straight toward its destination (no navmesh).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed = 3.5f;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        internal void Travel()
        {
            if (target.HasValue) transform.position = Vector3.MoveTowards(transform.position, target.Value, speed * Time.deltaTime);
        }
    }
}
