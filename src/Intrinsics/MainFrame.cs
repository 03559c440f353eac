using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A main frame of the switching matrix: its model, traits and preset, and the card model it
    /// takes. There is one instance of each frame.
    /// </summary>
    public abstract class MainFrame
    {
        public static readonly MainFrame B2200A = new B220xAMainFrame();
        public static readonly MainFrame E5250A = new E5250AMainFrame();

        private static readonly MainFrame[] frames = { B2200A, E5250A };

        private readonly string modelName;
        private readonly string fullName;
        private readonly IMatrixTraits traits;
        private readonly Module validModule;
        private readonly IPreset preset;

        protected MainFrame(string modelName, string fullName, IMatrixTraits traits, Module validModule)
        {
            this.modelName = modelName;
            this.fullName = fullName;
            this.traits = traits;
            this.validModule = validModule;
            // Opens every route; coupling is set again after the preset by whoever uses it.
            this.preset = new FramePreset(new ICommand[] { new RouteOpenCard(Card.All) });
        }

        public string ModelName
        {
            get { return modelName; }
        }

        public string FullName
        {
            get { return fullName; }
        }

        public IMatrixTraits Traits
        {
            get { return traits; }
        }

        public IPreset Preset
        {
            get { return preset; }
        }

        public bool IsValidModule(Module module)
        {
            return module == validModule;
        }

        public static MainFrame Parse(string modelName)
        {
            foreach (MainFrame frame in frames)
            {
                if (frame.modelName == modelName)
                {
                    return frame;
                }
            }
            throw new ArgumentException("Unknown main frame: " + modelName);
        }

        public static string[] GetValidModelNames()
        {
            return Array.ConvertAll(frames, frame => frame.modelName);
        }
    }
}
