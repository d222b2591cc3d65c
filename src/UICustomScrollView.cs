/*
 * Virtualizes a long NGUI list. One light UICustomDragPanelContents row is created per item and
 * laid out on a grid, while a small pool of UICustomCell objects in m_queuecells is shared among
 * the rows inside the clip area. initialize, initializeAsync and addAsync build the rows,
 * reset_contents_position places them, and the first m_showCustomCell rows get cells at once.
 * After that, every scrollbar change runs OnScrollBarChange, which gives pooled cells to rows
 * entering a padded clip window and takes them back from rows leaving it; cellForRowAtIndexPath
 * fills each newly attached cell. The same handler raises the prev and next requests when the
 * scrollbar reaches an end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using MuhanDefine;



public class UICustomScrollView : MonoBehaviour {
	
	public delegate void cellForRowAtIndexPathDelegate(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath);
	public delegate string getProfileImageURLDelegate(UICustomScrollView scrollView, int indexPath);
	public delegate void requestNextInformationDelegate(UICustomScrollView scrollView);
	public delegate void requestPrevInformationDelegate(UICustomScrollView scrollView);
	public delegate void removeCellContentsDelegate(UICustomScrollView scrollView, int indexPath);
	public delegate void onDragFinishedDelegate();
	public delegate void onCompleteAsyncInitializeDelegate();
	
	
	/*===============================================================

		method define

	===============================================================*/
	
	// initialize
	void Awake() {
		// Start reads m_draggablepanel.panel, so it depends on the panel being found here.
		m_draggablepanel = GetComponent<UIDraggablePanel>();
		m_grid = GetComponentInChildren<UIGrid>();
		
		if (m_draggablepanel == null) {
		}
		
		if (m_scrollbar != null) {
			m_scrollbar.onChange += OnScrollBarChange;
			m_scrollbar.onDragFinished += OnDragFinished;
		}
		
		_isQuitScene = false;
	}
	
	// destory
	void OnDestroy() {
		m_scrollcells = null;
		m_queuecells = null;
	}
	
	// start
	void Start() {
		// Baselines that Update and AsyncResetPosClipRange restore.
		m_originClipRange = m_draggablepanel.panel.clipRange;
		m_originLocalPosition = this.transform.localPosition;
	}
	
	void OnEnable() {
		// Moves the template cell to z 10000 whenever the view is enabled; initialize does the
		// same after cloning.
		m_customCell.transform.localPosition = new Vector3(0,0,10000);
	}
	
	void OnDisable() {
		// Defaults to true, so disabling the view destroys all rows and pooled cells, and the next
		// initialize rebuilds from scratch.
		if (m_isRemoveAllWhenDisable) {
			RemoveAllObject();
		}
	}
	
	public UIDraggablePanel GetDraggablePanel() {
		return m_draggablepanel;
	}
	
	
	/*===============================================================

		visual
	
	===============================================================*/
	
	void Update() {
		// scrollbar alpha reset
		if (m_scrollbar != null && m_scrollbar.alpha > 0) {
			// Keeps the scrollbar invisible every frame; its scrollValue still drives recycling.
			m_scrollbar.alpha = 0;
		}
		//  dragpanel. clipRange, localposition 튐현상 해결을 위해 어쩔수 없이 Update에서 원상을 복구한다.
		if (m_draggablepanel.scale.y > 0) {
			if (m_originClipRange.x != m_draggablepanel.panel.clipRange.x) {
				Vector4 clipRange = m_draggablepanel.panel.clipRange;
				clipRange.x = m_originClipRange.x;
				m_draggablepanel.panel.clipRange = clipRange;
			}
		} else if (m_draggablepanel.scale.x > 0) {
			if (m_originClipRange.y != m_draggablepanel.panel.clipRange.y) {
				Vector4 clipRange = m_draggablepanel.panel.clipRange;
				clipRange.y = m_originClipRange.y;
				m_draggablepanel.panel.clipRange = clipRange;
			}
		}
		
		if (m_draggablepanel.scale.y > 0) {
			if (m_originLocalPosition.x != m_draggablepanel.panel.transform.localPosition.x) {
				Vector3 position = m_draggablepanel.panel.transform.localPosition;
				position.x = m_originLocalPosition.x;
				m_draggablepanel.panel.transform.localPosition = position;
			}
		} else if (m_draggablepanel.scale.x > 0) {
			if (m_originLocalPosition.y != m_draggablepanel.panel.transform.localPosition.y) {
				Vector3 position = m_draggablepanel.panel.transform.localPosition;
				position.y = m_originLocalPosition.y;
				m_draggablepanel.panel.transform.localPosition = position;
			}
		}
	}
	
	/*===============================================================

		publics
	
	===============================================================*/
	
	// accessor
	public int totolCellCount 		{ get { return m_scrollcells.Count; } }
	public void set_isRemoveAllWhenDisable(bool isRemoveAll) 
	{ 
		m_isRemoveAllWhenDisable = isRemoveAll; 
	}
	public List<UICustomDragPanelContents> GetScrollCustomCellList() { return m_scrollcells; }
	
	// cell
	public void SetShowMargin(int margin) {
		m_showmargin = margin;
	}
	
	/*===============================================================

		setter
	
	===============================================================*/
	
	// init transform
	public void InitCellTransform() {
		if (m_queuecells == null) {
		}
		if (m_scrollcells == null) {
		}
	}
	
	// remove all cell
	public void RemoveAllObject() {
		// Skipped while GameMain._isQuit or _isQuitScene is set, leaving the lists as they are.
		if (GameMain._isQuit)
			return;
		
		if (!_isQuitScene && m_scrollcells != null && m_queuecells != null)
		{
			// Pooled cells have no parent, so they are destroyed one by one here; cells attached
			// to rows are children of those rows and are destroyed with them below.
			while (m_queuecells.Count > 0) {
				UICustomCell cell = m_queuecells.Dequeue();
				cell.gameObject.transform.position = new Vector3(100000.0f, 0.0f, 0.0f);
				cell.gameObject.SetActive(true);
				DestroyImmediate(cell.gameObject);
			}
			foreach(UICustomDragPanelContents content in m_scrollcells) {
				DestroyImmediate(content.gameObject);
			}
			
			// With both lists null, the next initialize takes the full rebuild path even when
			// isRecycling is true.
			m_queuecells = null;
			m_scrollcells = null;
		}
	}
	
	// clear
	public void init() {
		RemoveAllObject();
	}
	
	// init content & cell
	public void initialize(int contentsNum, bool isRecycling = false) {
		// update completed visual
		m_dragableBlankContent.SetActive(contentsNum > 0);
		// The templates are active while being cloned so the clones start active, since
		// get_cellqueue only fills active rows. They are deactivated again once cloning is done.
		m_customCell.SetActive(contentsNum > 0);
		m_scrollbar.scrollValue = 0;
		
		m_totalContentsCount = contentsNum;
		
		// 일반적인 접근
		if (isRecycling == false || m_scrollcells == null) {
			// ready cell
			m_queuecells = new Queue<UICustomCell>();
			// Full rebuild: one row per item, then m_maxCustomCellExtra pooled cells. The pool
			// size caps how many rows can show a cell at once.
			m_scrollcells = new List<UICustomDragPanelContents>();
			
			// content generate area
			if (m_dragableBlankContent != null) {
				for (int i=0; i<m_totalContentsCount; i++) {
					GameObject child_dragpanel = Instantiate(m_dragableBlankContent) as GameObject;
					UICustomDragPanelContents cp = child_dragpanel.GetComponent<UICustomDragPanelContents>();
					
					m_scrollcells.Add(cp);
					
					// Without a getProfileImage delegate, row initialize is skipped and a new
					// row's m_index stays 0, so every such row reports index 0 to
					// cellForRowAtIndexPath.
					if (getProfileImage != null) {
						cp.initialize(i, getProfileImage(this, i));
					}
					
					child_dragpanel.transform.parent = m_scrollGrid.transform;
					child_dragpanel.transform.localScale = new Vector3(1,1,1);
					// D4 pads the index to four digits, so item 7 of a template named Row becomes
					// Row0007, and names sort in item order up to 9999.
					child_dragpanel.name = m_dragableBlankContent.name + i.ToString("D4");
				}
			}
			
			reset_contents_position();
			
			
			// cell instance
			if (m_customCell != null) {
				for (int j=0; j<m_maxCustomCellExtra; j++) {
					GameObject child = Instantiate(m_customCell) as GameObject;
					child.SetActive(false);
					
					UICustomCell cell = child.GetComponent<UICustomCell>();
					m_queuecells.Enqueue(cell);
				}
			}
		} else {
			// return all custom cell
			foreach(UICustomDragPanelContents contents in m_scrollcells) {
				// Recycling path: every attached cell goes back to the pool first so the rows can
				// be renumbered and filled again.
				UICustomCell cell = contents.GetComponentInChildren<UICustomCell>();
				if (cell != null) {
					return_cellqueue(contents);
				}
			}
			
			// delete or create contents
			// delete
			if (m_scrollcells.Count > m_totalContentsCount) {
				// Rows are removed from the front, because i-- and the loop's i++ keep i at 0.
				// With 10 rows and 7 items, deleteCount is 3, so the first three rows are
				// destroyed and the rest are renamed and renumbered below.
				int deleteCount = m_scrollcells.Count - m_totalContentsCount;
				int deleteCount2 = 0;
				
				for (int i=0; i<m_scrollcells.Count; i++) {
					DestroyImmediate(m_scrollcells[i].gameObject);
					m_scrollcells.RemoveAt(i--);
					
					if (++deleteCount2 >= deleteCount) break;
				}
				
			// create
			} else if (m_scrollcells.Count < m_totalContentsCount) {
				int createCount = (m_totalContentsCount - m_scrollcells.Count);
				
				for (int i=0; i<createCount; i++) {
					// New rows are only cloned here; the loop below parents, names and initializes
					// them with the others.
					GameObject child_dragpanel = Instantiate(m_dragableBlankContent) as GameObject;
					UICustomDragPanelContents cp = child_dragpanel.GetComponent<UICustomDragPanelContents>();
					
					m_scrollcells.Add(cp);
				}
			}
			
			// update all contents
			for (int i=0; i<m_totalContentsCount; i++) {
				
				if (getProfileImage != null) {
					m_scrollcells[i].initialize(i, getProfileImage(this, i));
				}
				
				
				GameObject child_dragpanel = m_scrollcells[i].gameObject;
				child_dragpanel.transform.parent = m_scrollGrid.transform;
				child_dragpanel.transform.localScale = new Vector3(1,1,1);
				child_dragpanel.name = m_dragableBlankContent.name + i.ToString("D4");
			}
			
			// update position
			reset_contents_position();
		}
		
		
		// update clpi visual
		m_dragableBlankContent.SetActive(false);
		m_customCell.SetActive(false);
		
		// grid align
		if (m_totalContentsCount > 0) {
			// Only the first m_showCustomCell rows get cells now; OnScrollBarChange fills the
			// others as they come into view.
			for (int i=0; i<m_showCustomCell; i++) {
				if (i < m_scrollcells.Count) {
					get_cellqueue(m_scrollcells[i]);
				}
			}
		}
		
		m_customCell.transform.localPosition = new Vector3(0,0,10000);
		m_dragableBlankContent.transform.localPosition = new Vector3(0,0,10000);
		m_scrollGrid.repositionNow = true;
		
		m_scrollbar.scrollValue = 0;
	}
	
	/// <summary>
	/// Builds rows like the full rebuild in initialize, but creates one row per WaitForEndOfFrame,
	/// so N items take at least N frames. It must run as a coroutine, and onCompleteAsyncInitialize
	/// fires only after all rows and pooled cells exist.
	/// </summary>
	public IEnumerator initializeAsync(int contentsNum) {
		// update completed visual
		m_dragableBlankContent.SetActive(contentsNum > 0);
		m_customCell.SetActive(contentsNum > 0);
		m_scrollbar.scrollValue = 0;
		
		m_totalContentsCount = contentsNum;
		
		// ready cell
		m_queuecells = new Queue<UICustomCell>();
		m_scrollcells = new List<UICustomDragPanelContents>();
		
		// content generate area
		if (m_dragableBlankContent != null) {
			for (int i=0; i<m_totalContentsCount; i++) {
				GameObject child_dragpanel = Instantiate(m_dragableBlankContent) as GameObject;
				UICustomDragPanelContents cp = child_dragpanel.GetComponent<UICustomDragPanelContents>();
				
				m_scrollcells.Add(cp);
				
				if (getProfileImage != null) {
					cp.initialize(i, getProfileImage(this, i));
				}
				
				child_dragpanel.transform.parent = m_scrollGrid.transform;
				child_dragpanel.transform.localScale = new Vector3(1,1,1);
				child_dragpanel.transform.localPosition = new Vector3(0,0,0);
				child_dragpanel.name = m_dragableBlankContent.name + i.ToString("D4");
				
				// Time
				yield return new WaitForEndOfFrame();
			}
		}
		
		reset_contents_position();
		
		
		// cell instance
		if (m_customCell != null) {
			for (int j=0; j<m_maxCustomCellExtra; j++) {
				GameObject child = Instantiate(m_customCell) as GameObject;
				child.SetActive(false);
				
				UICustomCell cell = child.GetComponent<UICustomCell>();
				m_queuecells.Enqueue(cell);
			}
		}
		
		// update clpi visual
		m_dragableBlankContent.SetActive(false);
		m_customCell.SetActive(false);
		
		// grid align
		if (m_totalContentsCount > 0) {
			for (int i=0; i<m_showCustomCell; i++) {
				if (i < m_scrollcells.Count) {
					get_cellqueue(m_scrollcells[i]);
				}
			}
		}
		
		m_customCell.transform.localPosition = new Vector3(0,0,10000);
		m_dragableBlankContent.transform.localPosition = new Vector3(0,0,10000);
		m_scrollGrid.repositionNow = true;
		yield return new WaitForEndOfFrame();
		// Set one frame after the grid reposition request, to 0.001 instead of the 0 written at
		// the start.
		m_scrollbar.scrollValue = 0.001f;
		
		
		if (onCompleteAsyncInitialize != null) {
			onCompleteAsyncInitialize();
		}
	}
	
	// add
	public void addAsync(int contentsNum) {
		// Appends contentsNum rows after the existing ones without yielding, and uses the lists
		// built by an earlier initialize. Example: with 20 rows and contentsNum 10, rows 20 to 29
		// are created and named with suffixes 0020 to 0029.
		int index = m_totalContentsCount;
		
		// add 한 수치
		m_totalContentsCount += contentsNum;
		
		// add contents
		if (m_dragableBlankContent != null) {
			for (int i=index; i<m_totalContentsCount; i++) {
				
				GameObject child_dragpanel = Instantiate(m_dragableBlankContent) as GameObject;
				// The template was deactivated at the end of initialize, so each clone is
				// activated here; get_cellqueue skips inactive rows.
				child_dragpanel.SetActive(true);
				UICustomDragPanelContents cp = child_dragpanel.GetComponent<UICustomDragPanelContents>();
				
				m_scrollcells.Add(cp);
				
				if (getProfileImage != null) {
					cp.initialize(i, getProfileImage(this, i));
				} else {
				}
				
				child_dragpanel.transform.parent = m_scrollGrid.transform;
				child_dragpanel.transform.localScale = new Vector3(1,1,1);
				child_dragpanel.name = m_dragableBlankContent.name + i.ToString("D4");
			}
		}
		
		reset_contents_position();
		
		// grid align
		for (int i=0; i<m_showCustomCell; i++) {
			// A row that already holds a cell keeps it and takes nothing more from the pool.
			if (i < m_scrollcells.Count && m_scrollcells[i].m_cell == null) {
				get_cellqueue(m_scrollcells[i]);
			}
		}
		
		m_scrollGrid.repositionNow = true;
	}
	
	public void OnScrollBarChange (UIScrollBar sb) {
		if (m_scrollcells == null || m_scrollcells.Count < 1)
			return;
		
		if (m_draggablepanel.scale.y > 0)
		{
			// The window runs from clipRange.y - w/2 - margin to clipRange.y + w/2 + margin. With
			// y 0, w 400 and margin 80 it spans -280 to 280. A row of height 100 counts as visible
			// when its top, offset by the grid position, lies between -280 and 380, or when its
			// bottom lies between -480 and 280.
			float center_clip_y = m_draggablepanel.panel.clipRange.y + (m_draggablepanel.panel.clipRange.w/2);
			float top_clip_y = center_clip_y + m_showmargin;
			float bottom_clip_y = m_draggablepanel.panel.clipRange.y - (m_draggablepanel.panel.clipRange.w/2) - m_showmargin;
			
			foreach(UICustomDragPanelContents contents in m_scrollcells)  {
				int isview_flag = 0;
			
				float item_position_top_x = contents.transform.localPosition.y + m_scrollGrid.transform.localPosition.y;
				float item_position_bottom_x = (contents.transform.localPosition.y - m_contentsHeight) + m_scrollGrid.transform.localPosition.y;
			
				// view is show
				if (item_position_top_x <= top_clip_y + m_contentsHeight && item_position_top_x >= bottom_clip_y) {
					isview_flag = 1;
				} else if (item_position_bottom_x <= top_clip_y && item_position_bottom_x >= bottom_clip_y - m_contentsHeight*2) {
					isview_flag = 1;
				}
				
				// Cells move only when visibility changes. A row that needed a cell while the pool
				// was empty keeps incluedClip at 0 and is tried again on the next change.
				if (isview_flag != contents.incluedClip)
				{	
					// 보여줌
					if (isview_flag > 0) {
						get_cellqueue(contents);
					// 비보이기
					} else {
						return_cellqueue(contents);
					}
				}
			}
		}
		else
		{
			// Horizontal case: the window is clipRange.x plus or minus z/2 and the margin. A row
			// counts as visible when its left or right edge lies between the left bound and the
			// right bound plus one row width.
			float left_clip_x = m_draggablepanel.panel.clipRange.x - (m_draggablepanel.panel.clipRange.z/2) - m_showmargin;
			float right_clip_x = m_draggablepanel.panel.clipRange.x + (m_draggablepanel.panel.clipRange.z/2) + m_showmargin;
			
			foreach(UICustomDragPanelContents contents in m_scrollcells)  {
				int isview_flag = 0;
			
				float item_position_left_x = contents.transform.localPosition.x + m_scrollGrid.transform.localPosition.x;
				float item_position_right_x = contents.transform.localPosition.x + m_contentsWidth + m_scrollGrid.transform.localPosition.x;
			
				// view is show
				if (item_position_left_x >= left_clip_x && item_position_left_x <= right_clip_x + m_contentsWidth) {
					isview_flag = 1;
				} else if (item_position_right_x >= left_clip_x && item_position_right_x <= right_clip_x + m_contentsWidth) {
					isview_flag = 1;
				}
				
				if (isview_flag != contents.incluedClip)
				{
					// 보여줌
					if (isview_flag > 0) {
						get_cellqueue(contents);
					// 비보이기
					} else {
						return_cellqueue(contents);
					}
				}
			}
		}
		
		// Edge detection: prev fires only when the value moves from above 0 to 0 or below, and
		// next only when it moves from below 1 to 1 or above. Staying at an end therefore does not
		// repeat either request.
		float prev_value = m_prev_scrollValue;
		m_prev_scrollValue = sb.scrollValue;
		
		if (prev_value > 0 && sb.scrollValue <= 0)
		{
			if (requestPrevInformation != null) {
				requestPrevInformation(this);
			}
		} else if (prev_value < 1 && sb.scrollValue >= 1) {
			if (requestNextInformation != null) {
				requestNextInformation(this);
			}
		}
	}
	
	private void OnDragFinished()
	{
		if (onDragFinished != null)
		{
			// Fires only when the drag ends with the scrollbar at its far end.
			if (1.0f <= m_scrollbar.scrollValue)
			{
				onDragFinished();
			}
		}
	}
	
	/*===============================================================

		private method
	
	===============================================================*/

	// position contents
	private void reset_contents_position() {
		// Rows are laid out from the origin toward -y and +x. In a vertical list with maxPerLine
		// 3, width 100 and height 50, rows 0 to 2 sit at x 0, 100 and 200 on y 0, and row 3 starts
		// a new line at x 0, y -50. With maxPerLine 1, each row is simply 50 lower. A horizontal
		// list fills columns down y and then steps right by one width.
		float x = 0;
		float y = 0;
		int count = 0;
		
		for (int i=0; i<m_scrollcells.Count; i++) {
			
			UICustomDragPanelContents dc = m_scrollcells[i];
			
			dc.transform.localPosition = new Vector3(x, y, 0);
			dc.name = m_dragableBlankContent.name + i.ToString("D4");
			
			// width scrollview에서
			if (m_draggablepanel.scale.y > 0) {
				
				if (m_grid.maxPerLine > 1) {
					x += m_contentsWidth;
					if (++count >= m_grid.maxPerLine) {
						count = 0;
						y -= m_contentsHeight;
						x = 0;
					}
				} else {
					y -= m_contentsHeight;
				}
				
			// height scrollview에서.. 
			} else {
				
				if (m_grid.maxPerLine > 1) {
					y -= m_contentsHeight;
					if (++count >= m_grid.maxPerLine) {
						count = 0;
						x += m_contentsWidth;
						y = 0;
					}
				} else {
					x += m_contentsWidth;
				}
			}
		}
	}
	
	
	// cellp isplay
	private void get_cellqueue(UICustomDragPanelContents content) {
		if (content == null)
			return;
		
		// Needs a free pooled cell and an active row; otherwise the row is left without a cell and
		// its incluedClip unchanged.
		if (m_queuecells.Count > 0 && content.gameObject.activeSelf) {
			content.m_cell = m_queuecells.Dequeue();
			
			if (content.m_cell != null) {
				content.m_cell.transform.parent = content.transform;
				content.m_cell.transform.localPosition = Vector3.zero;
				content.m_cell.transform.localScale = Vector3.one;
				
				if (!content.m_cell.gameObject.activeSelf) {
					content.m_cell.gameObject.SetActive(true);
				}
				
				if (cellForRowAtIndexPath != null && content.m_cell != null && content.m_cell.gameObject.activeSelf) {
					// The delegate receives content.m_index, so rows must have been initialized
					// with their positions.
					cellForRowAtIndexPath(this, content, content.m_index);
				}
				
				content.incluedClip = 1;
			}
		}
	}
	
	private void return_cellqueue(UICustomDragPanelContents content) {
		if (content == null || content.m_cell == null)
			return;
		
		// Unparenting keeps the pooled cell alive when its row is destroyed later.
		content.m_cell.transform.parent = null;
		
		if (content.m_cell.gameObject.activeSelf) {
			content.m_cell.gameObject.SetActive(false);
		}
		
		content.incluedClip = 0;
		m_queuecells.Enqueue(content.m_cell);
		content.m_cell = null;
	}
	
	// get texture
	public void get_texture(string url, out Texture2D texture) {
		texture = null;
		// Reads the static cache shared by every scroll view; texture is null when the URL is
		// missing.
		m_textures.TryGetValue(url, out texture);
	}
	
	// set texture
	public void set_texture(string url, Texture2D texture) {
		// The first texture stored for a URL is kept, and later ones are ignored.
		if (!m_textures.ContainsKey(url)) {
			m_textures.Add(url, texture);
		}
	}
	
	
	public void remove_contents(UICustomDragPanelContents contents) {
		// cell visual체크
		UICustomCell cell = contents.GetComponentInChildren<UICustomCell>();
		if (cell != null) {
			return_cellqueue(contents);
		}
		
		// remove
		m_scrollcells.RemoveAt(contents.m_index);
		m_totalContentsCount--;
		
		// 인덱스 재 설정
		for (int i=0; i<m_scrollcells.Count ;i++) {
			UICustomDragPanelContents tmp_contents = m_scrollcells[i];
			tmp_contents.m_index = i;
			
			m_scrollcells[i] = tmp_contents;
		}
		
		// 맴버 변수 제거
		if (removeCellContents != null) {
			// The removed row still carries its old index, so the delegate learns which item went
			// away.
			removeCellContents(this, contents.m_index);
		}
		
		// Destroy is deferred to the end of the frame, but the row is already out of the list, so
		// the layout below skips it.
		Destroy(contents.gameObject);
		
		reset_contents_position();
	}
	
	/*===============================================================

		public var
	
	===============================================================*/
	// quit scene
	public static bool _isQuitScene;
	
	// 드래그가능한 패널
	private UIDraggablePanel m_draggablepanel;
	
	// grid
	public UIGrid m_scrollGrid;
	
	// scrollbar
	public UIScrollBar m_scrollbar;
	
	// 컨텐츠의 크기
	public int m_contentsWidth;
	public int m_contentsHeight;
	
	public GameObject m_dragableBlankContent;
	
	public GameObject m_customCell;
	
	public int m_maxCustomCellExtra;		// 보이는 컨텐츠들 + 예비용
	/// <summary>
	/// Number of rows that get a cell right after initialize or addAsync.
	/// </summary>
	public int m_showCustomCell;
	
	// 셀에 필요한 요소
	public getProfileImageURLDelegate 		getProfileImage;
	public cellForRowAtIndexPathDelegate 	cellForRowAtIndexPath;
	public removeCellContentsDelegate		removeCellContents;
	
	// 목록 처리를 위한 추가 & 삭감
	public requestNextInformationDelegate	requestNextInformation;
	public requestPrevInformationDelegate	requestPrevInformation;
	
	public onDragFinishedDelegate			onDragFinished;
	
	public onCompleteAsyncInitializeDelegate		onCompleteAsyncInitialize;
	
	/*===============================================================

		private member var
	
	===============================================================*/
	private int m_showmargin = 80;							// 보여지는 마진값....
	
	private List<UICustomDragPanelContents> m_scrollcells;	// 모든 컨텐츠
	private Queue<UICustomCell> m_queuecells;				// 보내질 컨텐츠
	
	private UIGrid m_grid;
	
	private int	m_totalContentsCount;
	
	private bool m_isRemoveAllWhenDisable = true;
	
	// dragPanel의 origin clipRange, localposition
	private Vector4		m_originClipRange = Vector4.zero;
	private Vector3		m_originLocalPosition = Vector3.zero;
	
	private float m_prev_scrollValue;
	
	
	/// <summary>
	/// 텍스쳐 캐쉬 관련, Start계열에서만 사용!!!!
	/// </summary>
	public static bool _isCacheTexture = false;
	/// <summary>
	/// Static, so entries are shared by all scroll views and outlive any one of them; this class
	/// only ever adds to it.
	/// </summary>
	public static Dictionary<string, Texture2D> m_textures = new Dictionary<string, Texture2D>();
	public static Texture2D GetTexture(string url) {
		Texture2D ret = null;
		if (m_textures.TryGetValue(url, out ret)) {
		}
		
		return ret;
	}
	public static void AddTexture(string url, Texture2D texture) {
		if (!m_textures.ContainsKey(url)) {
			m_textures.Add(url, texture);
		}
	}
	
	/*===============================================================

		scroll index to target
	
	===============================================================*/
	public void resetPosClipRange(float fWaitTime)
	{
		// After fWaitTime seconds, restores the clip range and this object's local position saved
		// in Start.
		StartCoroutine(AsyncResetPosClipRange(fWaitTime));
	}
	private IEnumerator AsyncResetPosClipRange(float fWaitTime)
	{
		yield return new WaitForSeconds(fWaitTime);
		m_draggablepanel.panel.clipRange = m_originClipRange;
		this.transform.localPosition = m_originLocalPosition;
	}
	public void resetScrollbarValue(float fDestValue)
	{
		StartCoroutine(SmoothScrollBar(fDestValue));
	}
	private IEnumerator SmoothScrollBar(float fDestValue)
	{
		float fVelocity = 0.0f;
		
		// Set Init
		if (fDestValue >= 1.0f)
		{
			// Starts from 0.9 when heading to the end and from 1 otherwise. It then eases with
			// SmoothDamp, smooth time 0.1 s, once per frame until it is within 0.001 of the
			// target, where it snaps. Example: fDestValue 0 starts at 1 and glides down to 0.
			m_draggablepanel.verticalScrollBar.scrollValue = 0.9f;
		}
		else
		{
			m_draggablepanel.verticalScrollBar.scrollValue = 1.0f;
		}
		
		while (true)
		{
			m_draggablepanel.verticalScrollBar.scrollValue = Mathf.SmoothDamp(m_draggablepanel.verticalScrollBar.scrollValue, fDestValue, ref fVelocity, 0.1f); 
			
			yield return null;
			
			if (Mathf.Abs(m_draggablepanel.verticalScrollBar.scrollValue - fDestValue) <= 0.001f)
			{
				m_draggablepanel.verticalScrollBar.scrollValue = fDestValue;
				break;
			}
		}
	}
	
} // uiCustomDragPanel class
