/*
 * Base types for generated state machines: State holds a fixed name and numeric id, and two
 * exception types signal a state or transition with no definition.
 */
using System;

namespace statemap
{
    //
    // Definition of the State base class
    //
    [Serializable]
    public
    abstract class State
    {
        /// <summary>
        /// The name and id are set only here and have no setters, so a state's identity never
        /// changes after it is built.
        /// </summary>
        protected
        State(string name, int id)
        {
            _name = name;
            _id = id;
        }

        //
        // Properties
        //
        public string
        Name
        {
            get
            {
                return _name;
            }
        }

        public int
        Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Returns only the name, so the id never shows in log or message text built from a state.
        /// </summary>
        public override string
        ToString()
        {
            return _name;
        }

        private string _name;
        private int _id;
    }

    //
    // Definition of the StateUndefinedException class
    //
    public sealed
    class StateUndefinedException : System.ApplicationException
    {
        public StateUndefinedException()
            : base()
        {

        }

        public StateUndefinedException(string message)
            : base(message)
        {

        }
    }

    //
    // Definition of the TransitionUndefinedException class
    //
    public sealed
    class TransitionUndefinedException : System.ApplicationException
    {
        public TransitionUndefinedException()
            : base()
        {

        }

        public TransitionUndefinedException(string message)
            : base(message)
        {

        }
    }
}
