/*
 * Inherits all turn behaviour from TurnBaseState, adding only a parameterless constructor.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class Player3TurnState : TurnBaseState
    {

        public Player3TurnState() : base()
        {
        }
    }
}
