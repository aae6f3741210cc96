using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Torritix.Obviria.Configuration.Transform
{
	/// <summary>
	/// Pull parser that turns the XML into a flat sequence of ImportItems. Scope, Property and
	/// value elements are tracked on _ElementStack so that each end tag can be matched against its
	/// start tag.
	/// </summary>
	public sealed class XmlImporter : ConfigImporter
	{
		XmlReader _Reader;
		readonly Stack<Element> _ElementStack = new Stack<Element>();

		/// <summary>
		/// Base stack entry that only records the tag name. Value-bearing tags use ValueElement
		/// instead.
		/// </summary>
		private class Element
		{ // There's like no reason to keep them alive after they're popped but we can't use struct because we don't really store the valid Value there
			public string Name { get; }
			public Element(string name) { Name = name; }
		}

		public XmlImporter(Stream inStream) : base(inStream)
		{
			_Reader = XmlReader.Create(inStream);
		}

		/// <summary>
		/// Rewinds the underlying stream to the start and opens a fresh reader over it. The old
		/// reader is closed first so two readers never share the stream position.
		/// </summary>
		internal override void ResetStream()
		{
			if (_Reader != null)
			{
				_Reader.Close();
				Stream.Position = 0;
			}

			_Reader = XmlReader.Create(Stream);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_Reader.Dispose();
			// _Stream is gotta be released from outside
			base.Dispose(disposing);
		}

		// Read should return the next element that is either a PropertyItem or simple ScopeItem
		// This routine will need to account for scope boundaries and record them in ScopeItems
		// It is the responsibility of the caller to call this method within various scope boundaries until there
		//  are no ScopeItems left and this method returns null indicating that there is nothing more to read
		internal override ImportItem Read()
		{
			// When returning a complete PropertyItem we'll still need to keep track of the root element to mark the end
			PropertyItem result = null;

			// The loop can consume many nodes per call. It returns as soon as a Group boundary or
			// a complete Property is seen, so the next call resumes from the reader's current
			// position.
			while (_Reader.Read())
			{
				var name = _Reader.Name;
				switch (_Reader.NodeType)
				{
					case XmlNodeType.Element:
						switch (name)
						{
							case "Configuration":
								// An empty Configuration tag produces no EndElement, so pushing it
								// would leave an entry on the stack that is never popped.
								if(!_Reader.IsEmptyElement)
									_ElementStack.Push(new Element(name));
								break;

							case "Group":
								// Peek throws InvalidOperationException on an empty stack, so a
								// Group before any Configuration start tag fails here rather than
								// as a format error.
								var parentForGroup = _ElementStack.Peek();
								switch (parentForGroup.Name)
								{
									case "Configuration":
									case "Group":
										if (_Reader.IsEmptyElement)
										{
											// An empty Group produces no EndElement, so nothing is
											// pushed for it.
											return new ScopeItem(_Reader.GetAttribute("Name"), ScopeOccurence.Empty, null);
										}
										else
										{
											_ElementStack.Push(new Element(name));
											return new ScopeItem(_Reader.GetAttribute("Name"), ScopeOccurence.Beginning, _Reader.GetAttribute("Version"));
										}
									default:
										throw new InvalidFormatException("Parent element of Group expected to be either Configuration or Group instead of " + parentForGroup.Name);
								}

							case "Property":
								var parentForProperty = _ElementStack.Peek();
								if (parentForProperty.Name == "Group")
								{
									// Initialize result and act on value
									result = new PropertyItem(_Reader.GetAttribute("Name"), _Reader.GetAttribute("Default"));
									if (!_Reader.IsEmptyElement)
										_ElementStack.Push(new Element(name));
									else
									{
										// An empty Property with no value only completes when it
										// is a default (deleted) entry. Otherwise result stays set
										// and no end tag will return it.
										if(result.IsDefault)
											return result; // Empty element is actually a valid deleted input
									}
								}
								else
									throw new InvalidFormatException("Parent element of Property expected to be Group instead of " + parentForProperty.Name);
								break;

							case "ValueList":
								var parentForValueList = _ElementStack.Peek();
								if (parentForValueList.Name == "Property")
								{
									// An empty ValueList has no EndElement, so the empty-list
									// state is recorded immediately through SetValue(null) instead
									// of being left to the ValueList end tag.
									if (_Reader.IsEmptyElement)
									{ // No need to push/pop an actual value but we need to indicate this is an empty list
										//  by calling result.SetValue()
										if (result != null)
											result.SetValue(null);
										else
											throw new InvalidOperationException("PropertyItem object is not ready for initialization");
									}
									else
										_ElementStack.Push(new ValueElement(name, new object[0]));
								}
								else
									throw new InvalidFormatException("Parent element of " + name + " tag expected to be Property instead of " + parentForValueList.Name);
								break;

							case "TimeSpanValue":
								HandleValueElement<TimeSpan>(name, result);
								break;

							case "IntPtrValue":
								HandleValueElement<IntPtr>(name, result);
								break;

							case "UIntPtrValue":
								HandleValueElement<UIntPtr>(name, result);
								break;

							case "Value":
								HandleValueElement(name, result);
								break;

							default:
								throw new InvalidFormatException("Unexpected element name '" + name + "'");
						}
						break;

					case XmlNodeType.Text:
					case XmlNodeType.CDATA:
						var element = _ElementStack.Peek();
						// Text, plain or as a CDATA section, is only valid inside a value tag.
						// Text directly under Group, Property or ValueList is rejected.
						if (element is ValueElement valueElement)
						{
							switch (element.Name)
							{
								case "TimeSpanValue":
									valueElement.Value = TimeSpan.Parse(_Reader.Value);
									break;

								case "IntPtrValue":
									// The text is parsed at the width of the running process. For
									// example, a value above int.MaxValue throws OverflowException
									// in a 32-bit process but parses in a 64-bit one.
									switch (IntPtr.Size)
									{
										
										case 4:
											valueElement.Value = new IntPtr(int.Parse(_Reader.Value));
											break;

										case 8:
											valueElement.Value = new IntPtr(long.Parse(_Reader.Value));
											break;
										default:
											throw new InvalidOperationException(string.Format("Unexpected IntPtr.Size of {0}", IntPtr.Size));
									}
									break;

								case "UIntPtrValue":
									switch (UIntPtr.Size)
									{

										case 4:
											valueElement.Value = new UIntPtr(uint.Parse(_Reader.Value));
											break;

										case 8:
											valueElement.Value = new UIntPtr(ulong.Parse(_Reader.Value));
											break;
										default:
											throw new InvalidOperationException(string.Format("Unexpected UIntPtr.Size of {0}", UIntPtr.Size));
									}
									break;


								case "Value":
									valueElement.Value = _Reader.Value;
									break;

								default:
									throw new InvalidFormatException("Element " + element.Name + " is not expected to have value " + _Reader.Value);
							}
						}
						else
							throw new InvalidOperationException("Current element is of type '" + element.GetType().Name + "' instead of expected ValueElement");
						break;

					case XmlNodeType.EndElement:
						// Every pushed element must be closed in order. A mismatched or unbalanced
						// end tag throws here, or in Pop when the stack is empty.
						var poppedElement = _ElementStack.Pop();
						if (poppedElement.Name != name)
							throw new InvalidFormatException("Start tag '" + name + "' does not match end tag " + poppedElement.Name);
						switch (name)
						{
							case "Configuration":
								break;

							case "Group":
								// Return back scope ending marker
								return new ScopeItem(poppedElement.Name, ScopeOccurence.Ending, null);

							case "Property":
								if (result != null)
								{
									// A non-empty Property must have received a value from a child
									// value tag or a ValueList before its end tag.
									if (!result.IsValid)
										throw new InvalidFormatException(result.GetType().Name + " was not fully populated from the provided input");
									return result; // Done - return back a fully populated PropertyItem object to be consumed by the caller
								}
								else
									throw new InvalidOperationException("Result object was not created");

							case "ValueList":
								if (poppedElement is ValueElement grandValueChildElement)
								{
									if (result != null)
									{
										// The list value is only applied when the Property is
										// still not valid. Child value tags have already added
										// their items through AddValue.
										if (!result.IsValid)
											result.SetValue(grandValueChildElement.Value);
									}
									else
										throw new InvalidOperationException("Result object was not created");

								}
								else
									throw new InvalidOperationException("Current element is of type '" + poppedElement.GetType().Name + "' instead of expected ValueElement");
								break;

							case "TimeSpanValue":
							case "Value":
                            case "IntPtrValue":
                            case "UIntPtrValue":
                                if (poppedElement is ValueElement valueChildElement)
								{
									if (result != null)
									{
										// The value tag has already been popped, so Peek now
										// returns its parent. The parent decides whether this
										// value replaces the Property value or is appended to the
										// list.
										var parentElement = _ElementStack.Peek();
										switch (parentElement.Name)
										{
											case "Property":
												result.SetValue(valueChildElement.Value);
												break;

											case "ValueList":
												result.AddValue(valueChildElement.Value);
												break;

											default:
												throw new InvalidFormatException("Parent element of " + name + " tag expected to be Property or ValueList instead of " + parentElement.Name);
										}
									}
									else
										throw new InvalidOperationException("Result object was not created");
								}
								else
									throw new InvalidOperationException("Current element is of type '" + poppedElement.GetType().Name + "' instead of expected ValueElement");
								break;

							default:
								throw new InvalidFormatException("Unexpected element name '" + name + "'");
						}
						break;

					case XmlNodeType.None:
					case XmlNodeType.Attribute:
					case XmlNodeType.EntityReference:
					case XmlNodeType.Entity:
					case XmlNodeType.ProcessingInstruction:
					case XmlNodeType.Comment:
					case XmlNodeType.Document:
					case XmlNodeType.DocumentType:
					case XmlNodeType.DocumentFragment:
					case XmlNodeType.Notation:
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
					case XmlNodeType.EndEntity:
					case XmlNodeType.XmlDeclaration:
						break;

					default:
						throw new ArgumentOutOfRangeException("NodeType");
				}
			}

			// This conveys that there is nothing else to be read
			return null;
		}

		/// <summary>
		/// Starts a typed value tag under a Property or a ValueList. The placeholder pushed for
		/// string is string.Empty and default(T) otherwise. Because of this, an element with no
		/// text node keeps that placeholder when its end tag arrives.
		/// </summary>
		private void HandleValueElement<T>(string tagName, PropertyItem propertyItem)
		{
			var element = _ElementStack.Peek();
			switch (element.Name)
			{
				case "Property":
					// An empty tag never reaches the Text or EndElement branches, so its default
					// value has to be applied here.
					if (!_Reader.IsEmptyElement)
						_ElementStack.Push(new ValueElement(tagName, typeof(T) == typeof(string) ? string.Empty : (object)default(T)));
					else
					{
						// Empty element is interpreted as complete by default - nothing to push on the stack. End element will not be accounted for in 'Read'
						if (propertyItem != null)
							propertyItem.SetValue(default(T)); // Just like for Text node
						else
							throw new InvalidOperationException("PropertyItem object is not ready for initialization");
					}
					break;

				case "ValueList":
					if (!_Reader.IsEmptyElement)
						_ElementStack.Push(new ValueElement(tagName, typeof(T) == typeof(string) ? string.Empty : (object)default(T))); // Needs to specify the type that this list is holding
					else
					{
						if (propertyItem != null)
							propertyItem.AddValue(default(T)); // Add default instead of an emty string as for Property because an empty string might not be satisfactory to generic type T
						else
							throw new InvalidOperationException("PropertyItem object is not ready for initialization");
					}
					break;
				default:
					throw new InvalidFormatException("Parent element of " + tagName + " tag expected to be Property or ValueList instead of " + element.Name);
			}
		}

		private void HandleValueElement(string tagName, PropertyItem propertyItem)
		{
			HandleValueElement<string>(tagName, propertyItem);
		}

		private sealed class ValueElement : Element
		{
			public object Value { get; set; }
			public ValueElement(string name, object value) : base(name) { Value = value; }
		}
	}
}
