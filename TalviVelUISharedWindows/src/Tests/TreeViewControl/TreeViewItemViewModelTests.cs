// ReSharper disable InconsistentNaming

using System;
using System.Threading;
using TalviVel.UI.Shared.Windows;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Test.Utilities.ObjectGenerators;
using NMock2;
using NUnit.Framework;

namespace TalviVel.UI.Shared.Windows.Tests.TreeViewControl
{
    /// <summary>
    /// Contains tests for the <see cref="TreeViewItemViewModel"/> class.
    /// </summary>
    [TestFixture]
    public class TreeViewItemViewModelTests
    {
        #region Private Methods

        [SetUp]
        public void SetUp()
        {
            nodeBuilder = new GenericObjectBuilder<INode>(mockery);
        }

        private Mockery mockery = new Mockery();

        GenericObjectBuilder<INode> nodeBuilder;

        #endregion

        #region Constructors

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance can be created with a null parent node.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanCreateTreeViewItemViewModelWithNullParent()
        {
            var model = new TreeViewItemViewModel(null, nodeBuilder.With("IconType", IconType.File).Build(), null);
            Assert.That(model.IsChecked, Is.False);
            nodeBuilder.ClearExpectation();
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance can be created with a non-null parent node.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanCreateTreeViewItemViewModelWithNotNullParent()
        {
            var parent = mockery.NewMock<ITreeViewItemViewModel>();
            Expect.Once.On(parent).GetProperty("IsChecked").Will(Return.Value(true));

            var model = new TreeViewItemViewModel(null, nodeBuilder.With("IconType", IconType.Directory).Build(), parent);
            Assert.That(model.IsChecked, Is.True);
            nodeBuilder.ClearExpectation();
            mockery.VerifyAllExpectationsHaveBeenMet();
        }

        #endregion

        #region Tests

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance cannot be created from null parameter values.
        /// </summary>
        [Test]
        public void CannotCreateTreeViewItemViewModelFromNullNodes()
        {
            Assert.Throws<ArgumentNullException>(() => new TreeViewItemViewModel(null, null, null));
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance can be created for a valid icon type.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanCreateTreeViewItemViewModelForAValidIconType()
        {
            new TreeViewItemViewModel(null, nodeBuilder.With("IconType", IconType.File).Build(), null);
            nodeBuilder.ClearExpectation();
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance cannot be created with an unknown node type.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CannotCreateTreeViewItemViewModelWithInvalidNodeType()
        {
            Assert.That(Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() =>
                                                                                       {
                                                                                           new
                                                                                               TreeViewItemViewModel(null,
                                                                                                                     nodeBuilder
                                                                                                                         .
                                                                                                                         With
                                                                                                                         ("IconType", IconType.More)
                                                                                                                         .
                                                                                                                         Build
                                                                                                                         (false),
                                                                                                                     null);

                                                                                           mockery.VerifyAllExpectationsHaveBeenMet();
                                                                                           nodeBuilder.ClearExpectation();
                                                                                       }).Message,
                        Is.EqualTo("Missing resource 'more'"));
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance does not contain dummy child nodes.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void NonExpandableNodesHaveNoDummyChildren()
        {
            var node = new GenericObjectBuilder<INode>(mockery).With("IconType", IconType.File).Build();
            var model = new TreeViewItemViewModel(null, node, null);
            Assert.That(model.Children.Count == 0);
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance contains a dummy child node for expandable nodes.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void ExpandableNodesHaveReadeonlyDummyChild()
        {
            foreach (IconType icon in Enum.GetValues(typeof(IconType)))
            {
                if ((icon != IconType.More) &&
                    (icon != IconType.File) &&
                    (icon != IconType.Cluster) &&
                    (icon != IconType.ClusterMember) &&
                    (icon != IconType.VirtualMachine) &&
                    (icon != IconType.VirtualMachineMember) &&
                    (icon != IconType.Sharepoint) &&
                    (icon != IconType.SharepointMember) &&
                    (icon != IconType.VirtualMachine) &&
                    (icon != IconType.BackupJob) &&
                    (icon != IconType.BackupJobSchedule) &&
                    (icon != IconType.BackupJobTask) &&
                    (icon != IconType.BackupJobItem) &&
                    (icon != IconType.RestorePoint) &&
                    (icon != IconType.HypervHost) &&
                    (icon != IconType.HypervCSV) &&
                    (icon != IconType.HypervVM) &&
                    (icon != IconType.HypervCluster) &&
                    (icon != IconType.Exchange) &&
                    (icon != IconType.ExchangeGroup) &&
                    (icon != IconType.ExchangeGroupMember) &&
                    (icon != IconType.ExchangeMember) &&
                    (icon != IconType.ExchangeMemberDb) &&
                    (icon != IconType.SqlServerDatabase) &&
                    (icon != IconType.SqlServer) &&
                    (icon != IconType.ClusterFolder) &&
                    (icon != IconType.Oracle) &&
                    (icon != IconType.OracleDatabase)
                    )
                {
                    var node = new GenericObjectBuilder<IExpandableNode>(mockery).With("IconType", icon).Build();
                    var model = new TreeViewItemViewModel(null, node, null);
                    Assert.That(model.Children.Count == 1);
                }
            }
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance cannot be set to manual checked 
        /// select for sources that do not support source selection.
        /// </summary>
        /// <remarks>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance cannot be set to manual checked 
        /// select for node that are not <see cref="ISelectableNode"/> types.
        /// </remarks>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void NotSelectableNodeCreatesNotCheckableTreeViewItem()
        {
            var model = new TreeViewItemViewModel(null,
                                                  new GenericObjectBuilder<INode>(mockery)
                                                      .With("NodeType", NodeType.Invalid)
                                                      .With("IconType", IconType.ClusterMember).Build(), null);
            Assert.That(model.IsCheckable, Is.False);
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewItemViewModel"/> instance can be set to manual checked 
        /// select for sources that support source selection.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void SelectableNodeCreatesCheckableTreeViewItem()
        {
            var model = new TreeViewItemViewModel(null,
                                                  new GenericObjectBuilder<ISelectableNode>(mockery)
                                                      .With("NodeType", NodeType.Directory)
                                                      .With("IconType", IconType.Cluster).Build(), null);
            Assert.That(model.IsCheckable, Is.True);
        }

        /// <summary>
        /// Tests whether the IsToolTipEnabled property can be set and then read back.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanGetAndSetIsToolTipEnabled()
        {
            var model = new TreeViewItemViewModel(null,
                                                  new GenericObjectBuilder<ISelectableNode>(mockery)
                                                      .With("NodeType", NodeType.Directory)
                                                      .With("IconType", IconType.Cluster).Build(), null);
            Assert.That(model.IsToolTipEnabled, Is.False);

            model.IsToolTipEnabled = true;
            Assert.That(model.IsToolTipEnabled, Is.True);
        }

        /// <summary>
        /// Tests whether the ToolTipText property can be read.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanGetToolTipText()
        {
            const string expectedTipText = "tiptext";
            var newNode = new GenericObjectBuilder<ISelectableNode>(mockery)
                .With("NodeType", NodeType.Directory)
                .With("TipText", expectedTipText)
                .With("IconType", IconType.Cluster).Build();
            var model = new TreeViewItemViewModel(null, newNode, null);
            Assert.That(model.ToolTipText, Is.EqualTo(newNode.TipText));
        }
        #endregion Tests
    }
}
