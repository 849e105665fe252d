/*
 * Tests three shared utilities: an exception base that must survive DataContract serialisation, a
 * keyed factory, and a message-box facade whose service can be replaced. The exception test throws
 * and catches a SampleException so it has a stack trace, round-trips it through a memory stream,
 * and checks what ToString reports. The factory test registers products under string keys and
 * looks them up. The message-box test puts a service in place of WPF's that answers every box with
 * Yes and records its arguments.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using QUASANIXUtils;
using QUASANIXUtils.ExceptionBase;
using Xunit;

namespace QUASANIX.Tests.Utils
{
    [Serializable]
    public class SampleException : QUASANIXExceptionBase
    {
        public SampleException(string thrownFrom, int errorCode, string message) : base(thrownFrom, errorCode, message) { }

        /// <summary>
        /// DataContractSerializer rebuilds an ISerializable exception through this constructor, so
        /// ReadObject in the serialisation test depends on it.
        /// </summary>
        protected SampleException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    public class ShapeFactory : Factory<string, object>
    {
    }

    /// <summary>The message-box service a caller puts in place of WPF's: answers every box with Yes and keeps the last one.</summary>
    public class AnsweringMessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// Stays null until the first Show; after that it holds caption, message, button and image
        /// joined by '|'.
        /// </summary>
        public string Shown;

        /// <summary>
        /// Every shorter overload fills in defaults and funnels into the four-argument Show, so
        /// each call records and answers Yes; owner is dropped.
        /// </summary>
        public MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton btn, MessageBoxImage img) => Show(message, caption, btn, img);
        public MessageBoxResult Show(string message, string caption, MessageBoxButton btn, MessageBoxImage img) { Shown = $"{caption}|{message}|{btn}|{img}"; return MessageBoxResult.Yes; }
        public MessageBoxResult Show(string message, string caption, MessageBoxButton btn) => Show(message, caption, btn, MessageBoxImage.None);
        public MessageBoxResult Show(string message, string caption) => Show(message, caption, MessageBoxButton.OK);
        public MessageBoxResult Show(string message) => Show(message, "");
    }

    public class UtilsTests
    {
        /// <summary>
        /// Thrown and caught rather than just constructed, so the exception carries a stack trace
        /// that names Thrown.
        /// </summary>
        private static SampleException Thrown()
        {
            try
            {
                throw new SampleException("MethodWriter", 7, "Template {missing}");
            }
            catch (SampleException e)
            {
                return e;
            }
        }

        [Fact]
        public void ExceptionSurvivesSerialisationAndToStringKeepsMessageAndStackTrace()
        {
            var serializer = new DataContractSerializer(typeof(SampleException));
            SampleException back;
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, Thrown());
                stream.Position = 0;
                back = (SampleException)serializer.ReadObject(stream);
            }

            Assert.Equal("MethodWriter", back.Source);
            Assert.Equal("Template {missing}", back.Message);
            string text = back.ToString();
            Assert.StartsWith("MethodWriter,Trace,", text);
            Assert.Contains("Template {missing}", text);
            Assert.Contains(nameof(Thrown), text);
        }

        [Fact]
        public void FactoryCreatesTheRegisteredProductAndNamesTheKnownKeysOtherwise()
        {
            var factory = new ShapeFactory();
            factory.RegisterProduct("square", p => "old");
            // Registering "square" a second time replaces the first delegate, which is why the
            // result is "square of 3", not "old".
            factory.RegisterProduct("square", p => "square of " + p[0]);
            factory.RegisterProduct("circle", p => "circle");

            Assert.Equal("square of 3", factory.CreateProduct("square", new object[] { 3 }));
            // An unknown key gives a plain Exception whose message lists each registered key after
            // a tab.
            var error = Assert.Throws<Exception>(() => factory.CreateProduct("hexagon", null));
            Assert.Contains("hexagon", error.Message);
            Assert.Contains("\tsquare", error.Message);
            Assert.Contains("\tcircle", error.Message);
        }

        [Fact]
        public void MessageBox_ShowsThroughTheServicePutInItsPlaceAndReturnsItsAnswer()
        {
            var service = new AnsweringMessageBoxService();
            // QUASANIXMessageBox.Show then goes through this service instead of showing a WPF box.
            QUASANIXMessageBox.ChangeMessageBoxService(service);

            Assert.Equal(MessageBoxResult.Yes, QUASANIXMessageBox.Show("Overwrite run 3?", "Export", MessageBoxButton.YesNo, MessageBoxImage.Question));
            Assert.Equal("Export|Overwrite run 3?|YesNo|Question", service.Shown);
        }
    }
}
