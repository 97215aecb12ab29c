using System;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard;
using Telvimex.LabCore.UI.Controls.Controls.VirtualKeyboard.ViewModels;
using Telvimex.LabCore.UI.Renderer.Shortcuts;
using Telvimex.LabCore.UI.Services.VirtualKeyboard;
using Telvimex.LabCore.UI.Shortcuts;
using Xunit;

namespace Telvimex.LabCore.UI.Tests
{
    /// <summary>
    /// The discovery test relies on this attribute alone to make the class an IShortcutInvoker
    /// export whose ShortcutName metadata is print.
    /// </summary>
    [ShortcutInvoker("print")]
    public class PrintShortcutInvoker : IShortcutInvoker
    {
        public void InvokeShortcutAction(object sender, ShortcutKeyEventArgs e)
        {
        }
    }

    /// <summary>Answers every call of an interface with a default or another such stand-in.</summary>
    internal class Stand<T> : RealProxy
    {
        public Stand() : base(typeof(T))
        {
        }

        public static T Create()
        {
            return (T)new Stand<T>().GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object result = type.IsInterface ? typeof(Stand<>).MakeGenericType(type).GetMethod("Create").Invoke(null, null)
                : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    internal class LayoutKeyModels : IKeyModels
    {
        public event EventHandler<KeyboardLayoutChangedEventArgs> LayoutChanged;

        public IKeyModel this[KeyId keyId]
        {
            get { return null; }
        }

        public IKeyboardLayoutDescriptor KeyboardLayout { get; set; }

        public void RefreshKeyStates()
        {
        }

        public void Change(IKeyboardLayoutDescriptor layout)
        {
            KeyboardLayout = layout;
            // LayoutChanged is raised without a null check, so Change must only be called after a
            // handler, here the view model's, is attached.
            LayoutChanged(this, new KeyboardLayoutChangedEventArgs(layout));
        }
    }

    public class ControlsTests
    {
        [Fact]
        public void AnInvokerMarkedWithItsShortcutNameIsDiscovered()
        {
            var exports = new CompositionContainer(new TypeCatalog(typeof(PrintShortcutInvoker)))
                .GetExports<IShortcutInvoker, IShortcutInvokerMetadata>().ToList();

            Assert.Equal("print", exports.Single().Metadata.ShortcutName);
            Assert.IsType<PrintShortcutInvoker>(exports.Single().Value);
        }

        [Fact]
        public void ALayoutChangeShowsTheSpecialKeyLabelsInTheNewLayoutsCulture()
        {
            var keyModels = new LayoutKeyModels { KeyboardLayout = new KeyboardLayoutDescriptor("0409:00000409", MechanicalLayout.Ansi, false, "English", null, new CultureInfo("en-US")) };
            // The service is not called here; its interface names WPF's FrameworkElement, which Mono lacks.
            var viewModel = new KeyboardViewModel(Stand<IKeyboardDependencyFactory>.Create(), Unsafe.As<IVirtualKeyboardService>(new object()), keyModels);
            CultureInfo readWith = null;
            // The culture is sampled only when SpecialKeyLabels is raised; other property changes
            // keep the earlier value, and readWith stays null if it is never raised.
            viewModel.PropertyChanged += (s, e) => readWith = e.PropertyName == "SpecialKeyLabels" ? KeyLabels.Culture : readWith;

            keyModels.Change(new KeyboardLayoutDescriptor("0407:00000407", MechanicalLayout.Iso, true, "Deutsch", null, new CultureInfo("de-DE")));

            Assert.Equal("de-DE", readWith.Name);
        }
    }
}
