/*
 * NUnit tests for BrowseImageSource check three things: it can be constructed, it rejects a null
 * node with ArgumentNullException, and it throws a KeyNotFoundException naming the resource when a
 * node's IconType has no image. The whole fixture runs on STA threads, and the node stubs come
 * from one shared builder.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Test.Utilities.ObjectGenerators;
using NUnit.Framework;
using TalviVel.UI.Shared.Windows;

namespace TalviVel.UI.Shared.Windows.Tests.TreeViewControl
{
    // ReSharper disable InconsistentNaming
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class BrowseImageSourceTests
    {
        /// <summary>
        /// One builder instance serves every test in the fixture.
        /// </summary>
        GenericObjectBuilder<INode> nodeBuilder = new GenericObjectBuilder<INode>();

        #region Tests

        [Test]
        public void CanCreateBrowseImageSource()
        {
            // Passes as long as the constructor does not throw.
            new BrowseImageSource();
        }

        [Test]
        public void CannotGetImageForNullNode()
        {
            Assert.Throws<ArgumentNullException>(() => new BrowseImageSource().GetImageForNode(null));
        }

        [Test]
        public void CannotGetImageForNodeTypeMore()
        {
            // The more type is the only type that doesn't have a resource,
            // so it's useful for testing the exception behavior.
            Assert.That(Assert.Throws<KeyNotFoundException>(() =>
                new BrowseImageSource().GetImageForNode(nodeBuilder.With("IconType", IconType.More).Build(false))
                ).Message, Is.EqualTo("Missing resource 'more'"));
        }
        #endregion Tests
    }
}
