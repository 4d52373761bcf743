/*
 * Rotates a view around its vertical axis with a 3D Camera while sliding it sideways by half its
 * width, so that one view can flip out while another flips in. The constructor fixes the angles,
 * the pivot and the direction. Initialize creates the Camera, so ApplyTransformation works only
 * after Initialize has run.
 */
using Android.Graphics;
using Android.Views.Animations;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.Animations;

/// <summary>
/// Creates an animation that rotates within the X axis
/// </summary>
public class FlipAnimation : global::Android.Views.Animations.Animation
{
    #region consts

    public const string Tag = "FlipAnimation";

    #endregion
    
    #region Variables

    private readonly float _fromDegrees;
    private readonly float _toDegrees;
    private readonly float _centerY;
    private readonly float _rotateX;
    private readonly int _width;
    private Camera? _camera;
    private readonly bool _out;
    private readonly FlipDirection _direction;

    #endregion
    
    public FlipAnimation(float fromDegrees, float toDegrees, bool @out, float centerY, FlipDirection direction,
        int width)
    {
        _fromDegrees = fromDegrees;
        _toDegrees = toDegrees;
        // Pivot x is the right edge (width) when flipping in left-to-right or out right-to-left,
        // and the left edge (0) otherwise.
        _rotateX = (direction == FlipDirection.LeftRight && !@out)
                   || (direction == FlipDirection.RightLeft && @out)
            ? width
            : 0;
        _centerY = centerY;
        _width = width;
        _direction = direction;
        _out = @out;
    }

    #region Override Members
    
	public override void Initialize(int width, int height, int parentWidth, int parentHeight)
	{
		base.Initialize(width, height, parentWidth, parentHeight);
		_camera = new Camera();
	}

	protected override void ApplyTransformation(float interpolatedTime, Transformation t)
	{
		// Linear interpolation of the angle, e.g. from 0 to 90 at interpolatedTime 0.5 gives 45
		// degrees.
		var degrees = _fromDegrees + (_toDegrees - _fromDegrees) * interpolatedTime;
		var centerY = _centerY;

		var camera = _camera;
		var matrix = t.Matrix;

		var reverse = _direction == FlipDirection.LeftRight ? 1 : -1;
		var rotateX = _direction == FlipDirection.RightLeft ? _width : 0;
		var xPos = _out ? rotateX : _width / 2;
		// Worked case with width 400, LeftRight and not out: xPos is 200 and reverse is 1, so
		// xTranslate moves from 200 to 400. With RightLeft and out, it starts at 400 and ends at
		// 200.
		var xTranslate = _width / 2f * interpolatedTime * reverse + xPos;

		camera.Save();
		camera.RotateY(degrees);
		camera.GetMatrix(matrix);
		camera.Restore();

		// PreTranslate moves the pivot to the origin before the camera rotation applies, and
		// PostTranslate puts it back, shifted horizontally by xTranslate.
		matrix.PreTranslate(-_rotateX, -centerY);
		matrix.PostTranslate(xTranslate, centerY);
	}
    
    #endregion
}
