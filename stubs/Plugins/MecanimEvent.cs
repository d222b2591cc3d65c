// Stands in for the Mecanim Event System asset's event record and emitter script.
using UnityEngine;

public class MecanimEvent
{
}

public class MecanimEventEmitterWithData : MonoBehaviour
{
	public Object animatorController;
}
