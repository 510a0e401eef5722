/*
 * Inherits all turn behaviour from TurnBaseState, adding only a parameterless constructor.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class Player6TurnState : TurnBaseState
    {
        public Player6TurnState() : base()
        {
        }
    }
}
