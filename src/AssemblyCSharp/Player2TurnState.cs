/*
 * Inherits all turn behaviour from TurnBaseState, adding only a parameterless constructor.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class Player2TurnState :TurnBaseState {

        public Player2TurnState() : base()
        {
        }
    }
}
