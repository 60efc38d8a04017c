// Stand-in for the platform handlers: what the window, the shell and each shown page get from
// the phone. Their MauiContext serves the app's services, an animation manager that ends each
// animation at once (there are no frames to draw), and the keyed alert service through which
// MAUI shows DisplayAlert.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls.Internals;
using Animation = Microsoft.Maui.Animations.Animation;

namespace Phone;

sealed class PhoneHandler(IMauiContext mauiContext) : IViewHandler
{
    public IMauiContext MauiContext { get; private set; } = mauiContext;
    public IElement VirtualView { get; private set; }
    IView IViewHandler.VirtualView => VirtualView as IView;
    public object PlatformView => VirtualView;
    public bool HasContainer { get; set; }
    public object ContainerView => null;

    public void SetMauiContext(IMauiContext context) => MauiContext = context;
    public void SetVirtualView(IElement view) => VirtualView = view;
    /// <summary>
    /// Property changes and commands are dropped, where a real handler passes them on to its
    /// platform view.
    /// </summary>
    public void UpdateValue(string property) { }
    public void Invoke(string command, object args = null) { }
    public void DisconnectHandler() => VirtualView = null;
    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
    public void PlatformArrange(Rect frame) { }
}

sealed class PhoneMauiContext(IServiceProvider services) : IMauiContext
{
    public IServiceProvider Services { get; } = services;
    public IMauiHandlersFactory Handlers => Services.GetRequiredService<IMauiHandlersFactory>();
}

sealed class PhoneServices(IServiceProvider app, Func<Page, AlertArguments, Task<bool>> alert) : IKeyedServiceProvider
{
    const string AlertKey = "Microsoft.Maui.Controls.DisplayAlert";
    readonly IAnimationManager animations = new InstantAnimations();

    public object GetService(Type serviceType) => serviceType == typeof(IAnimationManager) ? animations : app.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) =>
        AlertKey.Equals(serviceKey) && serviceType == typeof(Func<Page, AlertArguments, Task<bool>>) ? alert : ((IKeyedServiceProvider)app).GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} for {serviceKey}");

    sealed class InstantAnimations : IAnimationManager
    {
        public ITicker Ticker { get; } = new Ticker();
        public double SpeedModifier { get; set; } = 1;
        public bool AutoStartTicker { get; set; }

        public void Add(Animation animation)
        {
            // Runs at most 100 ticks of 1000 milliseconds each inside Add, where the real manager
            // ticks an animation frame by frame.
            for (int frame = 0; frame < 100 && !animation.HasFinished; frame++)
                animation.Tick(1000);
        }

        public void Remove(Animation animation) { }
    }
}
