/*
 * Inherits all turn behaviour from TurnBaseState, adding only a parameterless constructor.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp
{
    public class Player1TurnState :TurnBaseState {

        public Player1TurnState() : base()
        {
        }
    }
}
