/*
 * Hosts a stack of motion entities on an Android frame layout and turns touch input into
 * selecting, moving, scaling, rotating and restacking the selected entity. Every touch goes to the
 * four gesture detectors set up in Init, and their handlers act on the shared selected entity and
 * invalidate the view. The order of the entity list is the draw order: index zero is drawn first
 * and sits at the back, while hit tests search from the end. Selection changes reach the optional
 * callback and the public events, and GetThumbnailImage renders the entities into a bitmap.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Quaritro.Xamarin.PhotoEditor.Widgets.entity;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static Quaritro.Xamarin.PhotoEditor.Widgets.MotionView;
using Math = System.Math;

namespace Quaritro.Xamarin.PhotoEditor.Widgets
{
  public class EntityEventArgs
  {
    public IMotionEntity Entity { get; set; }

    public MotionView MotionView { get; set; }
  }

  public class MotionView : FrameLayout
  {
    #region PublicEvents
    public event EventHandler<EntityEventArgs> EntitySelected;

    public event EventHandler<EntityEventArgs> EntityDoubleTap;
    #endregion


    #region IMotionViewCallback

    public interface IMotionViewCallback
    {
      void OnEntitySelected(IMotionEntity entity);

      void OnEntityDoubleTap([NotNull] IMotionEntity entity);
    }


    #endregion

    #region TapsListener

    /// <summary>
    /// Adapts the platform tap listener to C# events; each event args starts with Handle false, and
    /// the detector receives whatever value the handlers left in it.
    /// </summary>
    private sealed class TapsListener : GestureDetector.SimpleOnGestureListener
    {
      #region PublicEvents
      public event EventHandler<TapsEventArgs> DoubleTap;
      public event EventHandler<TapsEventArgs> LongPress;
      public event EventHandler<TapsEventArgs> SingleTapUp;
      #endregion

      #region PublicMethods
      public override bool OnDoubleTap(MotionEvent e)
      {
        TapsEventArgs args = new()
        {
          MotionEvent = e,
          Handle = false,
        };

        OnDoubleTap(args);

        return args.Handle;
      }

      /// <summary>
      /// Long press returns nothing to the detector, so Handle is not read here.
      /// </summary>
      public override void OnLongPress(MotionEvent e)
      {
        TapsEventArgs args = new()
        {
          MotionEvent = e,
          Handle = false,
        };

        OnLongPress(args);
      }

      public override bool OnSingleTapUp(MotionEvent e)
      {
        TapsEventArgs args = new()
        {
          MotionEvent = e,
          Handle = false,
        };

        OnSingleTapUp(args);

        return args.Handle;
      }
      #endregion

      #region PrivateMethods
      private void OnDoubleTap(TapsEventArgs e)
      {
        this.DoubleTap?.Invoke(this, e);
      }

      private void OnLongPress(TapsEventArgs e)
      {
        this.LongPress?.Invoke(this, e);
      }

      private void OnSingleTapUp(TapsEventArgs e)
      {
        this.SingleTapUp?.Invoke(this, e);
      }
      #endregion


      public class TapsEventArgs : EventArgs
      {
        public MotionEvent MotionEvent { get; set; }

        public bool Handle { get; set; }
      }
    }

    #endregion

    #region ScaleListener

    private sealed class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
    {
      #region PublicEvents
      public event EventHandler<ScaleEventArgs> Scale;
      #endregion

      #region PublicMethods
      public override bool OnScale(ScaleGestureDetector detector)
      {
        ScaleEventArgs args = new() { Detector = detector, Handle = false };

        this.OnScale(args);

        return args.Handle;
      }
      #endregion

      #region PrivateMethods
      private void OnScale(ScaleEventArgs e)
      {
        this.Scale?.Invoke(this, e);
      }
      #endregion


      public class ScaleEventArgs
      {
        public ScaleGestureDetector Detector { get; set; }

        public bool Handle { get; set; }
      }
    }

    #endregion

    #region Testing Fields

    private static string _tag = "MotionView";

    #endregion


    #region PrivateFields

    /// <summary>
    /// Draw order and hit-test order both come from this list, and the last entry is on top.
    /// </summary>
    readonly List<IMotionEntity> _entities = new();

    /// <summary>
    /// The single entity that gestures act on; while it is null, gestures other than taps do
    /// nothing.
    /// </summary>
    private IMotionEntity _selectedEntity = null;

    private IMotionViewCallback _motionViewCallback;

    private ScaleGestureDetector _scaleGestureDetector;

    private Gestures.RotateGestureDetector _rotateGestureDetector;

    private Gestures.MoveGestureDetector _moveGestureDetector;

    private GestureDetectorCompat _gestureDetectorCompat;
    #endregion


    #region PublicMethods
    /// <summary>
    /// Used when the runtime wraps an existing Java object; Init is not run, so the gesture
    /// detectors stay null and OnTouch skips them.
    /// </summary>
    protected MotionView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {
    }

    public MotionView(Context context) : base(context)
    {
      this.Init(context);
    }

    public MotionView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
      this.Init(context);
    }

    public MotionView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
      this.Init(context);
    }

    public MotionView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
    {
      this.Init(context);
    }

    public IMotionEntity GetSelectedEntity()
    {
      return _selectedEntity;
    }

    public List<IMotionEntity> GetEntities()
    {
      return _entities;
    }

    public void SetMotionViewCallback(IMotionViewCallback callback)
    {
      _motionViewCallback = callback;
    }

    /// <summary>
    /// Selects the new entity without notifying the callback and returns its Id; a null entity is
    /// ignored and yields null.
    /// </summary>
    public string AddEntity(IMotionEntity entity)
    {
      if (entity == null)
        return null;

      _entities.Add(entity);
      SelectEntity(entity, false);
      return entity.Id;
    }

    /// <summary>
    /// Same as AddEntity, except that the selection is reported to the callback.
    /// </summary>
    public string AddEntityAndPosition(IMotionEntity entity)
    {
      if (entity == null)
        return null;

      _entities.Add(entity);
      SelectEntity(entity, true);
      return entity.Id;
    }

    /// <summary>
    /// Children are drawn first and then the selected entity again, so it appears above both the
    /// child views and the other entities.
    /// </summary>
    protected override void DispatchDraw(Canvas canvas)
    {
      base.DispatchDraw(canvas);

      _selectedEntity?.Draw(canvas, null);
    }

    /// <summary>
    /// Entities are drawn before the base layout draws its own content; OnDraw is only called
    /// because Init clears the will-not-draw flag.
    /// </summary>
    protected override void OnDraw(Canvas canvas)
    {
      DrawAllEntities(canvas);
      base.OnDraw(canvas);
    }

    void DrawAllEntities(Canvas canvas)
    {
      for (int i = 0; i < _entities.Count; i++)
        _entities.ElementAt(i).Draw(canvas, null);
    }

    /// <summary>
    /// Clears the selection without notifying the callback, then paints all entities onto a white
    /// ARGB_8888 bitmap the size of the view; child views are not included. Before layout the width
    /// and height are zero, and bitmap creation rejects that size.
    /// </summary>
    public Bitmap GetThumbnailImage()
    {
      SelectEntity(null, false);
      Bitmap bitmap = Bitmap.CreateBitmap(this.Width, this.Height, Bitmap.Config.Argb8888);
      bitmap.EraseColor(Color.White);
      Canvas canvas = new(bitmap);

      DrawAllEntities(canvas);

      return bitmap;
    }

    /// <summary>
    /// Passing null clears the selection; the callback hears of it only when updateCallback is
    /// true, and the EntitySelected event is not raised here.
    /// </summary>
    public void SelectEntity(IMotionEntity entity, bool updateCallback)
    {
      _selectedEntity = entity;
      this.Invalidate();
      if (updateCallback)
      {
        _motionViewCallback?.OnEntitySelected(entity);
      }
    }

    public void UnselectEntity()
    {
      if (_selectedEntity != null)
      {
        SelectEntity(null, true);
      }
    }

    public IMotionEntity FindEntityById(string id)
    {
      return _entities.FirstOrDefault(e => e.Id == id);
    }

    public void MoveSelectedBack()
    {
      MoveEntityToBack(_selectedEntity);
    }

    /// <summary>
    /// The entity is released and deselected only if it was still in the list.
    /// </summary>
    public void DeletedSelectedEntity()
    {
      if (_selectedEntity == null)
        return;

      if (_entities.Remove(_selectedEntity))
      {
        _selectedEntity.Release();
        _selectedEntity = null;
        Invalidate();
      }
    }

    /// <summary>
    /// Removes the first entity with that Id and releases it, silently clearing the selection if it
    /// was selected; an unknown Id does nothing.
    /// </summary>
    public void RemoveEntity(string id)
    {
      IMotionEntity entity = _entities.FirstOrDefault(e => e.Id == id);
      if (entity == null)
        return;

      _entities.Remove(entity);
      if (_selectedEntity == entity)
        _selectedEntity = null;

      entity.Release();
      this.Invalidate();
    }

    /// <summary>
    /// Releases every entity, while the list and the selection are kept.
    /// </summary>
    public void Release()
    {
      foreach (IMotionEntity entity in _entities)
      {
        entity.Release();
      }
    }
    #endregion

    #region PrivateMethods
    private void Init([NotNull] Context context)
    {
      // Frame layouts skip OnDraw unless this flag is cleared, and entities are painted in OnDraw.
      this.SetWillNotDraw(false);
      ScaleListener scaleListener = new();
      scaleListener.Scale += (sender, args) =>
      {
        if (_selectedEntity != null)
        {
          // The detector's factor is relative to the previous step, so SetScale gets only the
          // change: a factor of 1.05 passes 0.05, and 0.98 passes -0.02.
          var scaleFactorDiff = (args.Detector.ScaleFactor - 1.0f);
          _selectedEntity.SetScale(scaleFactorDiff);
          this.UpdateUI();
        }

        args.Handle = true;
      };

      _scaleGestureDetector = new(context, scaleListener);

      _rotateGestureDetector = new(context);
      _rotateGestureDetector.Rotate += (sender, args) =>
      {
        if (_selectedEntity != null)
        {
          // The detector's angle delta is negated before the entity is rotated.
          _selectedEntity.Rotate(-args.Detector.getRotationDegreesDelta());
          this.UpdateUI();
        }

        args.Handled = true;
      };

      _moveGestureDetector = new(context);
      _moveGestureDetector.Moving += (sender, args) =>
      {
        HandleTranslate(args.Detector.getFocusDelta());
        args.Handled = true;
      };

      TapsListener tapsListener = new();
      tapsListener.DoubleTap += (sender, args) =>
      {
        // Both the callback and the EntityDoubleTap event fire only when a callback is set and an
        // entity is selected.
        if (_motionViewCallback != null && _selectedEntity != null)
        {
          _motionViewCallback.OnEntityDoubleTap(_selectedEntity);

          OnEntityDoubleTap(new EntityEventArgs()
          {
            Entity = _selectedEntity,
            MotionView = this,
          });
        }

        args.Handle = true;
      };
      tapsListener.SingleTapUp += (sender, args) =>
      {
        UpdateSelectionOnTap(args.MotionEvent);
        args.Handle = true;
      };
      tapsListener.LongPress += (sender, args) =>
      {
        UpdateOnLongPress(args.MotionEvent);
        args.Handle = true;
      };

      _gestureDetectorCompat = new(context, tapsListener);

      this.Touch += OnTouch;

      this.UpdateUI();
    }

    protected virtual void OnEntitySelected(EntityEventArgs e)
    {
      this.EntitySelected?.Invoke(this, e);
    }


    protected virtual void OnEntityDoubleTap(EntityEventArgs e)
    {
      this.EntityDoubleTap?.Invoke(this, e);
    }

    private void UpdateUI()
    {
      Invalidate();
    }

    private void HandleTranslate(PointF delta)
    {
      if (_selectedEntity == null)
        return;

      // The pixel delta becomes fractions of the view size: a move of 50 by 20 pixels on a 500 by
      // 400 view translates by 0.1 and 0.05.
      _selectedEntity.Translate(delta.X / this.Width, 0.0f);
      _selectedEntity.Translate(0.0f, delta.Y / this.Height);
      UpdateUI();
    }

    private IMotionEntity FindEntityAtPoint(float x, float y)
    {
      IMotionEntity selectedEntity = null;

      var point = new PointF(x, y);

      // Only editable entities can be hit, and searching from the end finds the topmost; with A, B
      // and C stacked and a tap over B and C, C is returned.
      var entities = _entities.Where(e => e.Editable).ToList();

      for (int i = entities.Count - 1; i >= 0; i--)
      {
        if (entities.ElementAt(i).PointInLayerRect(point, this.MeasuredWidth, this.MeasuredHeight))
        {
          selectedEntity = entities.ElementAt(i);
          break;
        }
      }

      return selectedEntity;
    }

    /// <summary>
    /// A tap on empty space leaves the current selection unchanged; a hit reports to the callback
    /// and then raises EntitySelected.
    /// </summary>
    private void UpdateSelectionOnTap(MotionEvent e)
    {
      IMotionEntity entity = FindEntityAtPoint(e.GetX(), e.GetY());
      if (entity != null)
      {
        SelectEntity(entity, true);

        OnEntitySelected(new EntityEventArgs()
        {
          Entity = entity,
          MotionView = this,
        });
      }
    }

    /// <summary>
    /// Only a long press inside the selected entity's rectangle brings it to the top of the stack.
    /// </summary>
    private void UpdateOnLongPress(MotionEvent e)
    {
      if (_selectedEntity == null)
        return;

      PointF point = new(e.GetX(), e.GetY());

      if (_selectedEntity.PointInLayerRect(point, this.MeasuredWidth, this.MeasuredHeight))
      {
        BringLayerToFront(_selectedEntity);
      }
    }

    /// <summary>
    /// Moving an entity to the end of the list puts it on top; an entity that is not in the list is
    /// left out.
    /// </summary>
    private void BringLayerToFront([NotNull] IMotionEntity entity)
    {
      if (!_entities.Remove(entity))
        return;

      _entities.Add(entity);
      Invalidate();
    }

    /// <summary>
    /// Inserting at index zero sends the entity to the back; null or unknown entities are ignored.
    /// </summary>
    private void MoveEntityToBack(IMotionEntity entity)
    {
      if (entity == null)
        return;

      if (_entities.Remove(entity))
      {
        _entities.Insert(0, entity);
        Invalidate();
      }
    }

    /// <summary>
    /// Every event goes to all four detectors, so one pinch can scale, rotate and move at once.
    /// Marking the event handled consumes the touch, so the later events of the gesture keep
    /// arriving here.
    /// </summary>
    private void OnTouch(object sender, View.TouchEventArgs touchEventArgs)
    {
      if (this._scaleGestureDetector != null)
      {
        _scaleGestureDetector.OnTouchEvent(touchEventArgs.Event);
        _rotateGestureDetector.OnTouchEvent(touchEventArgs.Event);
        _moveGestureDetector.OnTouchEvent(touchEventArgs.Event);
        _gestureDetectorCompat.OnTouchEvent(touchEventArgs.Event);
      }

      touchEventArgs.Handled = true;
    }
    #endregion
  }
}
