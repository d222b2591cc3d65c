/*
 * Draws a fading blob shadow beneath the object. Each frame a ray is cast from the object's
 * position along checkdirection up to far. A hit on a collider tagged checktag beyond near moves
 * the shadow to the hit point and sets its alpha; otherwise the shadow becomes fully transparent.
 * The shadow object is shown and hidden together with this component.
 */
using UnityEngine;
using MuhanDefine;

public class SimpleShadowObject : MonoBehaviourObject
{
	public GameObject shadowGameObject;
	private Renderer m_renderer;
	private Color m_shadowColor;
	public float far = 5;
	public float near;
	public string checktag = "bottom";
	public Vector3 checkdirection = new Vector3(0, -1.0f, 0);
	public Vector3 offsetPosition = new Vector3(0, 0, 0);
	private void Awake()
	{
		if( shadowGameObject == null )
		{
			shadowGameObject = (GameObject)Instantiate(Resources.Load("ShadowGameObject"));
		}
		
		m_renderer = shadowGameObject.GetComponent<Renderer>();
		
		if( m_renderer == null )
		{
			m_renderer = shadowGameObject.GetComponentInChildren<Renderer>();
		}
		
		m_shadowColor = m_renderer.material.color;
	}
	
	private void Update()
	{
		RaycastHit hit;
		
		if (Physics.Raycast( this._position, checkdirection, out hit, far ) && 
			hit.collider.CompareTag(checktag) && 
			hit.distance > near )
		{
			// Alpha falls linearly with distance, e.g. far 5 and a hit at 2 gives 0.6.
			m_shadowColor.a = 1.0f-(hit.distance/far);
			shadowGameObject.transform.position = hit.point+offsetPosition;
		}
		else
		{
			m_shadowColor.a = 0;
		}
		
		m_renderer.material.color = m_shadowColor;
	}
	
	private void OnEnable()
	{
		if( shadowGameObject != null )
		{
			shadowGameObject.SetActive(true);
		}
	}
	
	private void OnDisable()
	{
		if( shadowGameObject != null )
		{
			shadowGameObject.SetActive(false);
		}
	}
}
