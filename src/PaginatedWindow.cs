/*
 * Base window that splits its items into pages driven by back and next buttons. Subclasses
 * override Reload, call the base first to update the page label and clear the old items, then add
 * new items through ReuseItem and AddItem. Item objects are hidden and pooled for reuse unless
 * reuseItems is off, in which case they are destroyed.
 */
using UnityEngine;
using Windows;
using System.Collections.Generic;

public class PaginatedWindow : SubWindow {

	public GameObject item;
    public TextMesh pageText;
    /// <summary>
    /// Zero-based page index.
    /// </summary>
    protected int page = 0;
    public InputElement backButton;
    public InputElement nextButton;
    private List<GameObject> items = new List<GameObject>();
    private List<GameObject> unusedItems = new List<GameObject>();

    /// <summary>
    /// Index of the last page, not a page count.
    /// </summary>
    protected int maxPages = 1;

    protected bool paginationActive = true;
    protected bool reuseItems = true;

    virtual protected void OnEnable()
    {
        if(backButton != null) {
            backButton.inputAction += HandlePaginationButtonAction;
        }

        if(nextButton != null) {
            nextButton.inputAction += HandlePaginationButtonAction;
        }
    }

    virtual protected void OnDisable()
    {
        if(backButton != null) {
            backButton.inputAction -= HandlePaginationButtonAction;
        }

        if(nextButton != null) {
            nextButton.inputAction -= HandlePaginationButtonAction;
        }
    }

    void HandlePaginationButtonAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        if(paginationActive == false) return;
        if(action != InputElement.InputAction.CLICK) return;
        if(element == backButton) {
            if(page > 0) {
                page --;
                Reload();
            }
        }
        else if(element == nextButton) {
            // Next is allowed while page is below maxPages, so with maxPages 1 the pages are 0 and
            // 1.
            if(page < maxPages) {
                page ++;
                Reload();
            }
        }
    }

    public void ShowPage(int page) {
        this.page = page;
        Reload();
    }

    protected void Clear() {
        if(reuseItems) 
        {
            items.ForEach(delegate(GameObject obj) {
                obj.SetActive(false);
                unusedItems.Add(obj);
            });
        }
        else
        {
            items.ForEach(Destroy);
        }
        items.Clear();
    }

    virtual protected void Reload() {
        
        // Clamps only the upper bound.
        if(page > maxPages) page = maxPages;

        // With page 0 and maxPages 1 this shows "1/2".
        pageText.text = (page+1) + "/" + (maxPages + 1);

        Clear();
    }

    /// <summary>
    /// Takes the oldest pooled item; null tells the caller to create a new one.
    /// </summary>
    protected GameObject ReuseItem() {
        if(unusedItems.Count == 0) 
        {
            return null;
        }

        GameObject reused = unusedItems[0];
        unusedItems.RemoveAt(0);
        return reused;
    }

    protected void AddItem(GameObject go, float spaceing) {
        go.transform.parent = item.transform.parent;
        // Items are laid out from the template's position, stepping along y by count times
        // spacing; the third item with spacing -2.1 sits 4.2 below the template.
        go.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y + items.Count * spaceing, item.transform.localPosition.z);
        items.Add(go);
    }
}
