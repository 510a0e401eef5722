/*
 * Inherits all turn behaviour from TurnBaseState, adding only a parameterless constructor.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class Player5TurnState : TurnBaseState
    {
        public Player5TurnState() : base()
        {
        }
    }
}
