/*
 * Shows a spinning arc while IsActive is true: both a change of IsActive and template application
 * call one method that selects the Active or Inactive visual state. The Active storyboard rotates
 * the arc once per second forever, and the Inactive one drops the whole graphic to zero opacity at
 * once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Torritix.GUI.Core.Controls
{
    /// <summary>
    /// Loading spinner control (a circular segment).
    /// </summary>
    public partial class LoadingSpinner : UserControl
    {
        public static readonly DependencyProperty IsActiveProperty
            = DependencyProperty.Register("IsActive",
                typeof(bool), typeof(LoadingSpinner), new PropertyMetadata(false, IsActive_Changed));

        /// <summary>
        /// Initializes an instance of the LoadingSpinner control
        /// </summary>
        public LoadingSpinner()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Gets or sets a value indicating whether or not the spinner should be animating.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }


        /// <summary>
        /// Evaluates switches to and from an Active state.
        /// </summary>
        private static void IsActive_Changed(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // IsActive is a bool, so Equals compares the boxed values; an unchanged value does not
            // re-enter the current state.
            if (args.NewValue.Equals(args.OldValue)) return;

            var spinner = obj as LoadingSpinner;
            if (spinner != null) spinner.EvalVisualState();
        }



        /// <summary>
        /// When the control's visuals have been created.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Needed because the change callback never runs for the default false value; without
            // this, an inactive spinner would not enter Inactive and its arc would stay visible.
            EvalVisualState();
        }


        /// <summary>
        /// Evaluates the visual state and starts / stops animation
        /// </summary>
        private void EvalVisualState()
        {
            
            if (IsActive)
                VisualStateManager.GoToState(this, "Active", true);
            else
                VisualStateManager.GoToState(this, "Inactive", true);
        }
    }
}
