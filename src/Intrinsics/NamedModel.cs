using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Common base of the models that are known by a model name and a text; there is one
    /// instance of each, so they compare with ==.
    /// </summary>
    public abstract class NamedModel
    {
        private readonly string modelName;
        private readonly string text;

        protected NamedModel(string modelName, string text)
        {
            this.modelName = modelName;
            this.text = text;
        }

        public string ModelName
        {
            get { return modelName; }
        }

        public override string ToString()
        {
            return text;
        }

        /// <summary>
        /// The item whose model name or text is the given name; ArgumentException for none.
        /// </summary>
        protected static T Parse<T>(T[] items, string name) where T : NamedModel
        {
            foreach (T item in items)
            {
                if (item.modelName == name || item.text == name)
                {
                    return item;
                }
            }
            throw new ArgumentException("Unknown " + typeof(T).Name + ": " + name);
        }
    }
}
