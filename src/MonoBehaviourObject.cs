using UnityEngine;

/// <summary>
/// Base of the scene objects that read their Transform every frame: _transform looks the
/// component up once and keeps it.
/// </summary>
public class MonoBehaviourObject : MonoBehaviour
{
	private Transform m_cachedTransform = null;

	public Transform _transform
	{
		get
		{
			if (m_cachedTransform == null)
				m_cachedTransform = transform;
			return m_cachedTransform;
		}
	}

	public Vector3 _position
	{
		get { return _transform.position; }
	}

	public void SetActive(bool bActive)
	{
		gameObject.SetActive(bActive);
	}
}
