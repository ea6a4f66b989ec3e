/*
 * One NUnit test checks that AnimatedImage refuses to update its animation when it has no
 * AnimatedBitmap, expecting an OperationCanceledException from UpdateAnimatedBitmap.
 */
using System;
using System.Threading;
using System.Windows;
using NUnit.Framework;

namespace TalviVel.UI.Shared.Windows.Tests.AnimatedControls
{
    /// <summary>
    /// Unit tests for the animated image control.
    /// </summary>
    [TestFixture]
    internal class AnimatedControlTest
    {
        #region Tests


        [Test, Apartment(ApartmentState.STA)]
        public void CannotUpdateAnimatedControlWithNullBitmap()
        {
            // Arrange
            var window = new AnimatedImage();
            // Clearing the bitmap sets up the null case under test.
            window.AnimatedBitmap = null;

            // Act/Assert
            Assert.Throws<OperationCanceledException>(() => window.UpdateAnimatedBitmap());
        }
        #endregion Tests
    }
}
