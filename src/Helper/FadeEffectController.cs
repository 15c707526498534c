/*
 * Attached properties that cross-fade the content of a TextBlock or Image. Setting FadeContent
 * picks the element's Text or Source property and stops any running opacity animation. If the
 * element already shows something, opacity fades from 1 to 0, the new value is swapped in, and
 * opacity fades back to 1; otherwise the value is swapped in and faded in at once. FadeDuration is
 * the whole out-plus-in time in seconds, split evenly between the two halves. Content is written
 * through the element's dispatcher at DataBind priority.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WeChatMultiFusion.Helper
{
    public static class FadeEffectController
    {
        /// <summary>
        /// The callback runs only when the stored value actually changes, so setting the same
        /// object again starts no fade.
        /// </summary>
        public static readonly DependencyProperty FadeContentProperty =
            DependencyProperty.RegisterAttached("FadeContent", typeof(object), typeof(FadeEffectController),
                new PropertyMetadata(null, OnFadeContentChanged));

        public static object GetFadeContent(DependencyObject obj) => obj.GetValue(FadeContentProperty);
        public static void SetFadeContent(DependencyObject obj, object value) => obj.SetValue(FadeContentProperty, value);

        /// <summary>
        /// The default of 1.0 second gives a 0.5 s fade-out and a 0.5 s fade-in.
        /// </summary>
        public static readonly DependencyProperty FadeDurationProperty =
            DependencyProperty.RegisterAttached("FadeDuration", typeof(double), typeof(FadeEffectController), new PropertyMetadata(1.0));

        public static double GetFadeDuration(DependencyObject obj) => (double)obj.GetValue(FadeDurationProperty);
        public static void SetFadeDuration(DependencyObject obj, double value) => obj.SetValue(FadeDurationProperty, value);

        private static void OnFadeContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Elements that are not FrameworkElements keep the attached value but get no effect.
            if (!(d is FrameworkElement element)) return;

            // 自动判断目标属性：TextBlock 用 TextProperty，Image 用 SourceProperty
            DependencyProperty targetProperty = null;
            switch (element)
            {
                case TextBlock _:
                    targetProperty = TextBlock.TextProperty;
                    break;
                case Image _:
                    targetProperty = Image.SourceProperty;
                    break;
                // Any other element type stores the value without displaying it.
                default:
                    return; // 不支持的元素类型
            }

            // 停止当前动画
            element.BeginAnimation(FrameworkElement.OpacityProperty, null);

            // 判断是否是第一次设置（元素内容为空）
            bool isFirstTime = IsContentEmpty(element, targetProperty);

            // An empty TextBlock text or a null Image source skips the fade-out, since nothing
            // visible would fade.
            if (isFirstTime)
            {
                StartFadeIn(element, e.NewValue, targetProperty);
            }
            else
            {
                // 已有内容 → 先淡出再淡入
                StartFadeOut(element, e.NewValue, targetProperty);
            }
        }
        private static bool IsContentEmpty(FrameworkElement element, DependencyProperty prop)
        {
            if (element is TextBlock tb)
            {
                return string.IsNullOrEmpty(tb.Text);
            }
            if (element is Image img)
            {
                return img.Source == null;
            }
            return true;
        }
        private static void StartFadeOut(FrameworkElement element, object newValue, DependencyProperty prop)
        {
            // Each half gets half the configured time; for example, a FadeDuration of 2 gives 1 s
            // here and 1 s for the fade-in.
            var duration = TimeSpan.FromSeconds(GetFadeDuration(element) / 2);
            var fadeOut = new DoubleAnimation
            {
                From = 1,
                To = 0,
                Duration = duration,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut }
            };
            // When opacity reaches 0, the new value is set and the fade-in starts, so the swap
            // happens while the element is invisible.
            fadeOut.Completed += (s, e) =>
            {
                // 设置新内容
                SetElementContent(element, prop, newValue);
                // 然后淡入
                StartFadeIn(element, newValue, prop);
            };
            element.BeginAnimation(FrameworkElement.OpacityProperty, fadeOut);
        }

        private static void StartFadeIn(FrameworkElement element, object newValue, DependencyProperty prop)
        {
            var duration = TimeSpan.FromSeconds(GetFadeDuration(element) / 2);
            SetElementContent(element, prop, newValue); // 确保内容已设置
            // The local opacity stays 0 underneath the animation; with the default HoldEnd fill,
            // the finished fade-in keeps showing 1.
            element.Opacity = 0;

            var fadeIn = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = duration,
                EasingFunction = new CubicEase { EasingMode = EasingMode.EaseIn }
            };
            element.BeginAnimation(FrameworkElement.OpacityProperty, fadeIn);
        }

        private static void SetElementContent(FrameworkElement element, DependencyProperty prop, object value)
        {
            // 确保在 UI 线程上执行
            var dispatcher = element.Dispatcher;
            if (dispatcher == null) return;

            // InvokeAsync queues the write even when already on the UI thread, so the value is
            // applied after the current call returns rather than inline.
            dispatcher.InvokeAsync(() =>
            {
                // 类型转换
                object actualValue = value;
                if (prop == TextBlock.TextProperty)
                {
                    // Non-string values go through ToString, so the integer 42 becomes "42"; null
                    // stays null.
                    actualValue = value as string ?? value?.ToString();
                }
                else if (prop == Image.SourceProperty)
                {
                    // Anything that is not an ImageSource becomes null and clears the image.
                    actualValue = value as ImageSource;
                }

                element.SetValue(prop, actualValue);
            }, System.Windows.Threading.DispatcherPriority.DataBind);
        }
    }
}
