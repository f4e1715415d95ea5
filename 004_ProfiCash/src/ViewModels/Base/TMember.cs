namespace ProfiCash.ViewModels.Base
{
    /// <summary>
    /// Member holding a value of type T in the field v.
    /// </summary>
    public abstract class TMember<T> : Member
    {
        protected T v;

        public virtual T Value
        {
            get => v;
            set => SetX(ref v, value);
        }

        public override void Init()
        {
            base.Init();
            Value = default(T);
        }
    }
}
