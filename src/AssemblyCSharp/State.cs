/*
 * Base for state components: Enter subscribes the state's listeners, Exit unsubscribes them, and
 * destroying the component also unsubscribes them.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public abstract class State : MonoBehaviour {
		protected State(){
			
		}

		public virtual void Enter() {
			AddListeners ();	
		}

		public virtual void Exit() {
			RemoveListeners ();	
		}

		protected virtual void OnDestroy() {
			RemoveListeners();
		}

		//Subscribe/unsubscribe to events your state needs here
		protected virtual void AddListeners() {}
		protected virtual void RemoveListeners() {}
	}
}
