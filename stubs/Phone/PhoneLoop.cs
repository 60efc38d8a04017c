// Stand-in for the phone's UI thread and its dispatcher: one thread runs the app's code, its
// awaits come back to it, and a caller can wait until the app has nothing left to do.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace Phone;

sealed class PhoneLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread;
    int pending;
    int asyncVoidMethods;
    Exception failure;

    public PhoneLoop()
    {
        thread = new Thread(Run) { IsBackground = true, Name = "phone UI" };
        thread.Start();
    }

    void Run()
    {
        SetSynchronizationContext(this);
        foreach (var action in queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                failure ??= e;
            }
            finally
            {
                Interlocked.Decrement(ref pending);
            }
        }
    }

    public override void Post(SendOrPostCallback d, object state)
    {
        Interlocked.Increment(ref pending);
        queue.Add(() => d(state));
    }

    public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

    public override void OperationStarted() => Interlocked.Increment(ref asyncVoidMethods);

    public override void OperationCompleted() => Interlocked.Decrement(ref asyncVoidMethods);

    public override SynchronizationContext CreateCopy() => this;

    /// <summary>Runs the function on the UI thread and gives its result.</summary>
    public T Invoke<T>(Func<T> function)
    {
        if (Thread.CurrentThread == thread)
            return function();
        var result = new TaskCompletionSource<T>();
        Post(_ =>
        {
            try { result.SetResult(function()); }
            catch (Exception e) { result.SetException(e); }
        }, null);
        return result.Task.GetAwaiter().GetResult();
    }

    /// <summary>
    /// Waits until nothing is queued and no async void method runs, unless the app waits for
    /// the user; an exception the app did not catch is thrown here.
    /// </summary>
    public void WaitIdle(Func<bool> waitingForUser)
    {
        var deadline = DateTime.UtcNow.AddSeconds(20);
        for (int quiet = 0; quiet < 3 && DateTime.UtcNow < deadline;)
        {
            Thread.Sleep(10);
            bool idle = Volatile.Read(ref pending) == 0 && (Volatile.Read(ref asyncVoidMethods) == 0 || waitingForUser());
            quiet = idle ? quiet + 1 : 0;
        }
        var error = Interlocked.Exchange(ref failure, null);
        if (error != null)
            throw new InvalidOperationException("The app failed: " + error.Message, error);
    }

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    public bool Dispatch(Action action)
    {
        Post(_ => action(), null);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Interlocked.Increment(ref pending);
        Task.Delay(delay).ContinueWith(_ =>
        {
            Dispatch(action);
            Interlocked.Decrement(ref pending);
        });
        return true;
    }

    public IDispatcherTimer CreateTimer() => new PhoneTimer(this);

    public IDispatcher GetForCurrentThread() => this;

    sealed class PhoneTimer(PhoneLoop loop) : IDispatcherTimer
    {
        Timer timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ => loop.Dispatch(() =>
            {
                if (!IsRepeating)
                    Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
