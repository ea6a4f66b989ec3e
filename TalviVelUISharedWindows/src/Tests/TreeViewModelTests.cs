using System;
using System.Threading;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Test.Utilities.ObjectGenerators;
using NUnit.Framework;

// ReSharper disable InconsistentNaming

namespace TalviVel.UI.Shared.Windows.Tests
{
    /// <summary>
    /// Contains tests for the <see cref="TreeViewModel"/> class.
    /// </summary>
    [TestFixture]
    public class TreeViewModelTests
    {
        #region Contstructors

        /// <summary>
        /// Tests whether a <see cref="TreeViewModel"/> instance can be created.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanCreateTreeViewModel()
        {
            var nodeBuilder = new GenericObjectBuilder<INode>();
            var nodes = new[]
                            {
                                nodeBuilder.With("IconType", IconType.Directory).Build(),
                                nodeBuilder.With("IconType", IconType.Directory).Build(),
                                nodeBuilder.With("IconType", IconType.File).Build()
                            };

            var viewModel = new TreeViewModel(nodes);
            Assert.AreEqual(viewModel.Nodes.Count, nodes.Length);
        }

        /// <summary>
        /// Tests whether a <see cref="TreeViewModel"/> instance can be created with a null set of nodes.
        /// </summary>
        [Test]
        public void CannotCreateTreeViewModelFromNullNodes()
        {
            Assert.Throws<ArgumentNullException>(() => new TreeViewModel(null));
        }

        #endregion

        #region public methods

        /// <summary>
        /// Tests whether tooltips can be enabled on top level nodes in the tree.
        /// </summary>
        [Test]
        [Apartment(ApartmentState.STA)]
        public void CanEnableToolTipOnTreeViewItemNodes()
        {
            Assert.That(true);
            var nodes = new INode[3];
            var nodeBuilder = new GenericObjectBuilder<INode>();

            for (var i = 0; i < 3; i++)
            {
                nodes[i] = nodeBuilder.With("IconType", IconType.File).Build();
            }

            var model = new TreeViewModel(nodes);
            var topLevelNodes = model.Nodes;

            foreach (var topLevelNode in topLevelNodes)
            {
                Assert.That(topLevelNode.IsToolTipEnabled, Is.False);
            }

            model.EnableToolTipOnTreeViewItemNodes();

            foreach (var topLevelNode in topLevelNodes)
            {
                Assert.That(topLevelNode.IsToolTipEnabled, Is.True);
            }
        }

        #endregion
    }
}
