/*
 * Tests ToggleList paging: of three added pages only one is active at a time, Next moves forward,
 * and Prev wraps from the first page to the last.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ToggleListTests
{
	[Fact]
	public void NextAndPrevShowOnePageAtATimeAndWrapAround()
	{
		PlayerLoop.Reset();
		GameObject prefab = PlayerLoop.NewPrefab("Toggle", typeof(UIToggle));
		prefab.GetComponent<UIToggle>().group = 7;

		GameObject root = new GameObject("Tutorials");
		// While the root is inactive, the component's enable-time code waits until the prefab and
		// buttons are assigned.
		root.SetActive(false);
		ToggleList list = root.AddComponent<ToggleList>();
		list.togglePrefab = prefab.GetComponent<UIToggle>();
		list.prevButton = new GameObject("Prev", typeof(UIButton)).GetComponent<UIButton>();
		list.nextButton = new GameObject("Next", typeof(UIButton)).GetComponent<UIButton>();
		root.SetActive(true);

		var pages = new List<GameObject> { new GameObject("Page1"), new GameObject("Page2"), new GameObject("Page3") };
		list.Add(pages);
		// One frame lets the list apply its page state before the check.
		PlayerLoop.Frame();
		Assert.Equal(new[] { true, false, false }, pages.ConvertAll(p => p.activeSelf));

		UICamera.Click(list.nextButton.gameObject);
		PlayerLoop.Frame();
		Assert.Equal(new[] { false, true, false }, pages.ConvertAll(p => p.activeSelf));

		// From page 2, the first Prev goes to page 1 and the second wraps to page 3.
		UICamera.Click(list.prevButton.gameObject);
		UICamera.Click(list.prevButton.gameObject);
		PlayerLoop.Frame();
		Assert.Equal(new[] { false, false, true }, pages.ConvertAll(p => p.activeSelf));
	}
}
