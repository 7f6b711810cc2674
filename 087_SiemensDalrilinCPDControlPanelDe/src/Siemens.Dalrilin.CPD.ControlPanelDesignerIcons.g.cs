namespace Siemens.Dalrilin.CPD.ControlPanelDesignerIcons {
    public partial class ContactorUlIcon : System.Windows.Controls.UserControl {
        
        public ContactorUlIcon() {
            InitializeComponent();
        }
    }
    
    public partial class CopyAsImageIcon : System.Windows.Controls.UserControl {
        
        public CopyAsImageIcon() {
            InitializeComponent();
        }
    }
    
    public partial class CutIcon : System.Windows.Controls.UserControl {
        
        public CutIcon() {
            InitializeComponent();
        }
    }
    
    public partial class DirectStarterCompact : System.Windows.Controls.UserControl {
        
        public DirectStarterCompact() {
            InitializeComponent();
        }
    }
    
    public partial class DuplicateIcon : System.Windows.Controls.UserControl {
        
        public DuplicateIcon() {
            InitializeComponent();
        }
    }
    
    public partial class FrequencyConverterIcon : System.Windows.Controls.UserControl {
        
        public FrequencyConverterIcon() {
            InitializeComponent();
        }
    }
    
    public partial class Fuse3Na2ParallelIcon : System.Windows.Controls.UserControl {
        
        public Fuse3Na2ParallelIcon() {
            InitializeComponent();
        }
    }
    
    public partial class Fuse3Na3ParallelIcon : System.Windows.Controls.UserControl {
        
        public Fuse3Na3ParallelIcon() {
            InitializeComponent();
        }
    }
    
    public partial class Fuses3Kf2ParallelIcon : System.Windows.Controls.UserControl {
        
        public Fuses3Kf2ParallelIcon() {
            InitializeComponent();
        }
    }
    
    public partial class Fuses3Kf3ParallelIcon : System.Windows.Controls.UserControl {
        
        public Fuses3Kf3ParallelIcon() {
            InitializeComponent();
        }
    }
    
    public partial class FuseUlIcon : System.Windows.Controls.UserControl {
        
        public FuseUlIcon() {
            InitializeComponent();
        }
    }
    
    public partial class InductiveLoadSinglePhase : System.Windows.Controls.UserControl {
        
        public InductiveLoadSinglePhase() {
            InitializeComponent();
        }
    }
    
    public partial class InductiveLoadThreePhase : System.Windows.Controls.UserControl {
        
        public InductiveLoadThreePhase() {
            InitializeComponent();
        }
    }
    
    public partial class InfeedCircuitBreakerIcon : System.Windows.Controls.UserControl {
        
        public InfeedCircuitBreakerIcon() {
            InitializeComponent();
        }
    }
    
    public partial class InfeedIcon : System.Windows.Controls.UserControl {
        
        public InfeedIcon() {
            InitializeComponent();
        }
    }
    
    public partial class InfeedPlusIcon : System.Windows.Controls.UserControl {
        
        public InfeedPlusIcon() {
            InitializeComponent();
        }
    }
    
    public partial class InfeedUlIcon : System.Windows.Controls.UserControl {
        
        public InfeedUlIcon() {
            InitializeComponent();
        }
    }
    
    public partial class InfeedUlPlusIcon : System.Windows.Controls.UserControl {
        
        public InfeedUlPlusIcon() {
            InitializeComponent();
        }
    }
    
    public partial class InwardArrow : System.Windows.Controls.UserControl {
        
        public InwardArrow() {
            InitializeComponent();
        }
    }
    
    public partial class LoadGroupIcon : System.Windows.Controls.UserControl {
        
        public LoadGroupIcon() {
            InitializeComponent();
        }
    }
    
    public partial class LoadIcon : System.Windows.Controls.UserControl {
        
        public LoadIcon() {
            InitializeComponent();
        }
    }
    
    public partial class MotorStarterCompact : System.Windows.Controls.UserControl {
        
        public MotorStarterCompact() {
            InitializeComponent();
        }
    }
    
    public partial class MotorStarterET200Icon : System.Windows.Controls.UserControl {
        
        public MotorStarterET200Icon() {
            InitializeComponent();
        }
    }
    
    public partial class MotorStarterET200LoadGroupIcon : System.Windows.Controls.UserControl {
        
        public MotorStarterET200LoadGroupIcon() {
            InitializeComponent();
        }
    }
    
    public partial class OutwardArrow : System.Windows.Controls.UserControl {
        
        public OutwardArrow() {
            InitializeComponent();
        }
    }
    
    public partial class OverloadRelayIcon : System.Windows.Controls.UserControl {
        
        public OverloadRelayIcon() {
            InitializeComponent();
        }
    }
}
