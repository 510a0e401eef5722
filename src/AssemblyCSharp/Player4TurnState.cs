/*
 * Inherits all turn behaviour from TurnBaseState, adding only a parameterless constructor.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class Player4TurnState : TurnBaseState
    {
        public Player4TurnState() : base()
        {
        }
    }
}
