/*
 * Keeps the selected section id and a layout CSS class; selecting a section resets the layout to
 * horizontal and reports the id to the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using GalteNo.Shared.ViewModels;


namespace GalteNo.Components;

public partial class RestaurantSections
{
	[Parameter]
	public string? DefaultSectionId { get; set; }
	string _selectedSectionID { get; set; }
	/// <summary>
	/// Empty string when no section matches or Sections is empty.
	/// </summary>
	string ActiveSectionName { get { return Sections.FirstOrDefault(s=>s.Id==_selectedSectionID)?.Name ?? "";} }
	[Parameter] public List<SectionViewModel> Sections { get; set; } = new();
	[Parameter] public EventCallback<string> OnSectionSelected { get; set; }
	private string _active= "active";
	private string _fullScreenToogle = "horizontal-view";
	private string _fullScreenToogle_icon = "fa-grip-vertical";


	protected override Task OnParametersSetAsync()
	{
		// Runs on every parameter update, so any parent re-render replaces the user's choice with
		// DefaultSectionId.
		_selectedSectionID = DefaultSectionId!; 
		return base.OnParametersSetAsync();
	}

	protected async Task SectionSelected(string sectionID)
	{
		ChangeToHorizontalView();
		_selectedSectionID = sectionID;
		await OnSectionSelected.InvokeAsync(sectionID);
	}

	private void ToggleClass()
	{
		// Flips only the layout class; the icon class stays unchanged.
		_fullScreenToogle = (_fullScreenToogle == "horizontal-view") ? "full-view" : "horizontal-view";
	}

	private void ChangeToHorizontalView()
	{
		_fullScreenToogle = "horizontal-view";
		_fullScreenToogle_icon = "fa-grip-vertical";
	}
}
