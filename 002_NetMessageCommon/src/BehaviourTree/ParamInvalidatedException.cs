/*
 * Exception in the BehaviourTree namespace that carries only a message and adds no data of its
 * own.
 */
using System; 

namespace BehaviourTree
{
    public class ParamInvalidatedException : Exception
    {
        public ParamInvalidatedException(string msg)
            : base(msg)
        {
        }
    }
}
