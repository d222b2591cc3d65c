/*
 * Acts as one row of a recycled scroll list. The row object exists for every item, while
 * UICustomScrollView attaches a UICustomCell to it as the row enters view and detaches it when the
 * row leaves. Press, drag and scroll events on the row are forwarded to the UIDraggablePanel found
 * among its parents, so the list scrolls under the finger. Each frame, Update first runs
 * UpdateProfile, which loads the image for m_profileURL once per URL. It then copies the loaded
 * texture into the attached cell's profile widget while that cell is active.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;


public class UICustomDragPanelContents : MonoBehaviour {
	
	/*===============================================================

		method define

	===============================================================*/
	
	// initialize
	void Awake() {
	}
	
	// destory
	void OnDestroy() {
	}
	
	public int GetContentsFlag() {
		return m_flag;
	}
	
	public void SetContentsFlag(int flag) {
		m_flag = flag;
	}
	
	void OnDisable() {
		if (m_index > -1) {
		}
	}
	
	// start
	void Start () {
		
		// Looks the panel up once; when none is found, the three input handlers below do nothing.
		if (m_draggablePanel == null) {
			m_draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}
	
	/// <summary>
	/// Called for every row, including reused ones. It resets m_isLoadProfile and
	/// m_texProfile when the URL changes.
	/// </summary>
	public void initialize(int index, string profileUrl) {
		m_index = index;
		if (m_profileURL != profileUrl) {
			m_isLoadProfile = false;
			m_texProfile = null;
		}
		m_profileURL = profileUrl;
	}
	
	/*===============================================================

		event touch callback

	===============================================================*/
	
	// clicked
	void OnClick() {
		
		// A row whose cell was handed back to the scroll view's queue ignores clicks.
		if (m_cell == null) {
			return;
		}
		m_cell.Pressed();
		
	} // onclicked
	
	// pressed
	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && m_draggablePanel != null)
			m_draggablePanel.Press(pressed);
	}
	
	// drag
	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && m_draggablePanel != null)
			m_draggablePanel.Drag();
	}
	
	// scroll
	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && m_draggablePanel != null)
			m_draggablePanel.Scroll(delta);
	}
	
	/*
		accessor
	*/
	public int incluedClip {
		get { return m_incluedClip; }
		set { m_incluedClip = value; }
	}
	
	/*===============================================================

		visual update
	
	===============================================================*/
	
	void Update() {
		UpdateProfile();
		
		// Runs every frame so that a cell attached after the texture arrived gets this row's
		// texture. A recycled cell still showing another texture is also corrected here.
		if (m_cell != null && m_texProfile != null && m_cell.m_profile != null)
		{
			if (m_cell.m_profile.mainTexture != m_texProfile && m_cell.gameObject.activeSelf)
			{
				m_cell.m_profile.mainTexture = m_texProfile;
			}
		}
	}
	
	/*===============================================================

		update profile
	
	===============================================================*/
	
	void UpdateProfile() {
		if (m_cell == null || m_cell.m_profile == null || m_profileURL == null)
			return;
		
		// URLs longer than five characters go through the shared cache, then the local load with
		// its callback; shorter values are read as portrait keys in the branch below. Both
		// branches set m_isLoadProfile, so each URL is tried once, even when nothing comes back,
		// until initialize gives a different URL.
		if (m_isLoadProfile == false && m_profileURL.Length > 5)
		{
			if (UICustomScrollView._isCacheTexture)
			{
				m_texProfile = UICustomScrollView.GetTexture(m_profileURL);
			}
			if (m_texProfile == null)
			{
				string requestUrl = m_profileURL;
				// The delegate captures requestUrl, so a load that finishes after initialize has
				// given this row another URL is dropped instead of replacing the new image.
				Texture2D texture = Define.Instance.GetProfileImageFromLocal(m_profileURL, new WWWImageManager.CallbackLoadComplete(delegate(WWWImageManager.WWWObject wwwObject) {
					if (requestUrl == m_profileURL) {
						this.OnProfileLoadComplete(wwwObject);
					}
				}));
				
				if (texture != null)
				{
					m_texProfile = texture;
					if (UICustomScrollView._isCacheTexture)
					{
						UICustomScrollView.AddTexture(m_profileURL, texture);
					}
				}
			}
			
			m_cell.m_profile.alpha = 1;
			m_isLoadProfile = true;
		}
		// natvie plugin으로부터 로드
		else if (m_isLoadProfile == false)
		{
			Texture texture = Define.Instance.GetPortrait(m_profileURL);
			
			if (texture != null)
			{
				if (m_texProfile == null)
				{
					// The 1x1 wrapper is created once and then repointed at the native texture, so
					// a later portrait reuses the same Texture2D.
					m_texProfile = new Texture2D(1, 1, TextureFormat.RGBA32, false);
				}
				
				m_texProfile.UpdateExternalTexture(texture.GetNativeTexturePtr());
			}
			
			m_cell.m_profile.alpha = 1;
			m_isLoadProfile = true;
		}
	}
	
	private void OnProfileLoadComplete(WWWImageManager.WWWObject wwwObject)
	{
		if (!WWWImageManager.IsSuccessWWWObject(wwwObject))
		{
			return;
		}
		
		// Only results for the current URL reach here. Update then assigns the texture to
		// whatever cell is attached, and only while that cell is active.
		m_texProfile = wwwObject.Texture;
		Define.Instance.saveProfileImageToLocal(m_profileURL, m_texProfile);
	}
	
	/*===============================================================

		member variable

	===============================================================*/
	
	// cell object
	public UICustomCell m_cell; 
	
	/// <summary>
	/// Position of this row in the scroll view's list; remove_contents renumbers it, and the cell
	/// callback receives it.
	/// </summary>
	public int m_index;
	private UIDraggablePanel m_draggablePanel;
	
	private bool m_isLoadProfile;
	private string m_profileURL;
	
	/// <summary>
	/// Set to 1 while a cell is attached and 0 otherwise; the scroll view compares it with its
	/// visibility test to decide whether to attach or return a cell.
	/// </summary>
	private int m_incluedClip;
	private Texture2D m_texProfile;
	
	/// <summary>
	/// Per-row value kept for callers; nothing in this class reads it.
	/// </summary>
	private int m_flag;

} // UICustomDragPanelContents class
