namespace Alrenix.Framework {
	public enum ToOrFrom { TO, FROM }

	public enum AnimationType { Position, Rotation, Scale, Color }

	public enum AnimationPositionType { PointToPoint, Point, ObjectWithOffset, Force, ForceWithCurve, UI_PointToPoint, UI_Point }

	public enum AnimationColorType { Fade, ColorShift, HueShift }

	public enum AnimationColorShiftType { Material, Text, Image }

	/// <summary>
	/// Colour properties of a material; Other uses the wrapper's materialId.
	/// </summary>
	public enum MaterialColorName { _Color, _EmissionColor, _TintColor, _SpecColor, Other }
}
