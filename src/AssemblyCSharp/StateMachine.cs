/*
 * Keeps one current State component on the GameObject and switches between states, calling Exit on
 * the old state before Enter on the new one. ChangeState finds the state component, adding it if
 * absent, and assigns it through CurrentState, whose setter runs Transition.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class StateMachine : MonoBehaviour {
		protected State _currentState;
		protected bool _inTransition;
		
		public virtual State CurrentState {
			get { return (_currentState); }
			set { Transition(value); }
		}

		public virtual T GetState<T>() where T : State {
			var resultComponent = GetComponent<T>();
			if(resultComponent == null) {
				resultComponent = gameObject.AddComponent<T>();
			}
			return resultComponent;
		}

		public virtual void ChangeState<T>() where T : State {
			CurrentState = GetState<T>();
		}
		
		protected virtual void Transition(State value) {
			// Assigning the state that is already current does nothing, so Exit and Enter do not
			// run again.
			if(_currentState == value)
				return;
			// Stays true while Exit and Enter run.
			_inTransition = true;
			
			if(_currentState != null)
				_currentState.Exit();
			
			_currentState = value;
			
			if(_currentState != null)
				_currentState.Enter();
				
			_inTransition = false;
		}
		
	}
}
