/*
 * Builds one checked row per collection template of the cached site and writes the user's ticks
 * back into the collection cache. The constructor reads the site, the product and the saved
 * choices from their caches, and then sets the radio buttons. Setting a button fires
 * SelectionChanged, which rebuilds the list through LoadCollections. For that reason every field
 * LoadCollections uses must be assigned before the buttons are set. DoValidate turns each tick
 * into a create or a deploy flag and stores all rows, ticked or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Velvenor.ZenveVik.App.Common;
using Velvenor.ZenveVik.App.Sccm;

namespace Velvenor.ZenveVik.App.RegistrationWizard
{
    /// <summary>
    /// Wizard step for the collections: user or device, required or available, one collection per
    /// site collection template. A ticked new collection is created, a ticked existing one is
    /// deployed to.
    /// </summary>
    internal class UserControlStepCollection : UserControlDefault
    {
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly CacheCollection cache;
        private readonly CacheSccmSite cacheSccmSite;
        private readonly ProductInfo productInfo;
        private readonly ICollectionNameProvider collectionNameProvider;

        private RadioButton radioButtonUser;
        private RadioButton radioButtonDevice;
        private RadioButton radioButtonRequired;
        private RadioButton radioButtonAvailable;
        private ListView listViewCollections;

        public UserControlStepCollection(StepType stepType, IConfigManager configManager, ICacheManager cacheManager, SccmProxy sccmProxy, ICollectionNameProvider collectionNameProvider)
            : base(stepType, configManager, cacheManager, sccmProxy, new[] { Cmd.Back, Cmd.Cancel, Cmd.Next })
        {
            this.InitializeComponent();
            this.cache = cacheManager.GetCache(CacheType.StepCollection) as CacheCollection;
            this.cacheSccmSite = cacheManager.GetCache(CacheType.StepSccmSite) as CacheSccmSite;
            // Collections are added to the selected registered application, else named after the
            // application being registered.
            this.productInfo = (cacheManager.GetCache(CacheType.StepApplicationSelection) as CacheApplicationSelection).SelectedApplication
                ?? (cacheManager.GetCache(CacheType.StepApplication) as CacheApplication).ProductInfo;
            this.collectionNameProvider = collectionNameProvider;

            // All four buttons start unchecked, so setting one button of each pair to true fires
            // one reload per pair. The second reload sees both final choices.
            this.radioButtonUser.Checked = this.cache.UserTargeted;
            this.radioButtonDevice.Checked = !this.cache.UserTargeted;
            this.radioButtonRequired.Checked = this.cache.SoftwareRequired;
            // Checking the buttons loads the collections.
            this.radioButtonAvailable.Checked = !this.cache.SoftwareRequired;
        }

        /// <summary>
        /// Always succeeds. A ticked new row gets CreateCollection, a ticked existing row gets
        /// ForceDeploy, and an unticked row gets neither flag but is still kept.
        /// </summary>
        public override Status DoValidate()
        {
            var collections = new List<CollectionCommand>();
            foreach (ListViewItem item in this.listViewCollections.Items)
            {
                var collection = (CollectionCommand)item.Tag;
                collection.CreateCollection = item.Checked && collection.IsNew;
                collection.ForceDeploy = item.Checked && !collection.IsNew;
                collections.Add(collection);
            }

            // Replaces the cached list as a whole, so the cache holds only the rows of the last
            // load.
            this.cache.Collections = collections;
            this.cache.UserTargeted = this.radioButtonUser.Checked;
            this.cache.SoftwareRequired = this.radioButtonRequired.Checked;
            return new Status(true);
        }

        protected override string GetTitle()
        {
            return LanguageManager.GetString(MLExpression.CollectionStepTitle);
        }

        /// <summary>
        /// Uninstall collections are always required, as in the summary's collection codes; the
        /// site tells which collections exist already.
        /// </summary>
        private void LoadCollections()
        {
            this.listViewCollections.Items.Clear();
            CollectionType collectionType = this.radioButtonUser.Checked ? CollectionType.User : CollectionType.Device;
            SccmSiteInfo site = this.cacheSccmSite.SccmSite;
            // A failed or refused connection is only logged. The rows are still built, but without
            // a connection IsNew is not read from the site.
            bool connected = false;
            try
            {
                connected = this.SccmProxy.Connect(site.HostName, site.UserName, site.Password);
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
            }

            foreach (var template in site.CollectionTemplates)
            {
                // For example, an Uninstall template with Available selected still gives a
                // required collection.
                bool isRequired = template.Action == CollectionAction.Uninstall || this.radioButtonRequired.Checked;
                string collectionName = this.collectionNameProvider.GetCollectionName(this.productInfo, collectionType, isRequired, template.Suffix);
                var collection = new CollectionCommand(collectionType, isRequired, collectionName, template.Action, template.NotifyUser, template.WolEnabled);
                if (connected)
                {
                    // Asked only after a successful Connect.
                    collection.IsNew = !this.SccmProxy.IsCollectionExisting(collectionName);
                }

                // The second column stays empty for a new collection and shows the existing label
                // otherwise.
                var item = new ListViewItem(new[] { collectionName, collection.IsNew ? string.Empty : LanguageManager.GetString(MLExpression.CollectionExisting) })
                {
                    // DoValidate reads the command back from Tag. Every reload ticks all rows
                    // again, so earlier unticks are lost.
                    Tag = collection,
                    Checked = true,
                };
                this.listViewCollections.Items.Add(item);
            }
        }

        /// <summary>
        /// CheckedChanged fires both on the button turning off and on the one turning on. Reloading
        /// only for the checked sender loads once per switch.
        /// </summary>
        private void SelectionChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                this.LoadCollections();
            }
        }

        /// <summary>
        /// Each pair sits in its own panel, so checking one button clears only its partner. The
        /// list is added before the top panels so that it fills the space they leave. The handlers
        /// are attached last, so the constructor's later Checked settings are what trigger the
        /// loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonUser = new RadioButton { Text = LanguageManager.GetString(MLExpression.CollectionUser), AutoSize = true };
            this.radioButtonDevice = new RadioButton { Text = LanguageManager.GetString(MLExpression.CollectionDevice), AutoSize = true };
            this.radioButtonRequired = new RadioButton { Text = LanguageManager.GetString(MLExpression.CollectionRequired), AutoSize = true };
            this.radioButtonAvailable = new RadioButton { Text = LanguageManager.GetString(MLExpression.CollectionAvailable), AutoSize = true };
            var panelTarget = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28 };
            panelTarget.Controls.AddRange(new Control[] { this.radioButtonUser, this.radioButtonDevice });
            var panelRequired = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28 };
            panelRequired.Controls.AddRange(new Control[] { this.radioButtonRequired, this.radioButtonAvailable });
            this.listViewCollections = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };
            this.listViewCollections.Columns.Add(LanguageManager.GetString(MLExpression.CollectionName), 400);
            this.listViewCollections.Columns.Add(string.Empty, 100);

            this.SuspendLayout();
            this.Controls.Add(this.listViewCollections);
            this.Controls.Add(panelRequired);
            this.Controls.Add(panelTarget);
            this.Name = "UserControlStepCollection";
            this.Size = new System.Drawing.Size(607, 451);
            this.ResumeLayout(false);

            this.radioButtonUser.CheckedChanged += this.SelectionChanged;
            this.radioButtonDevice.CheckedChanged += this.SelectionChanged;
            this.radioButtonRequired.CheckedChanged += this.SelectionChanged;
            this.radioButtonAvailable.CheckedChanged += this.SelectionChanged;
        }
    }
}
