using Xamarin.Forms;

namespace QuadaRo.Code
{
    public static class BindableObjectExtensions
    {
        /// <summary>
        /// Binds the property to the path on the element's binding context and returns the element,
        /// so views built in code can be bound inside an object initializer chain.
        /// </summary>
        public static T Bind<T>(this T bindable, BindableProperty targetProperty, string path) where T : BindableObject
        {
            bindable.SetBinding(targetProperty, path);
            return bindable;
        }
    }
}
