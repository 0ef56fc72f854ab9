namespace AnimationOrTween {
	/// <summary>
	/// List all Unity3D messages that are associated with tweening the tweener.
	/// </summary>
	
	public enum Trigger {
		/// <summary>
		/// OnClick is ordinal 0, so an unassigned Trigger field means OnClick.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
