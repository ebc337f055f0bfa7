using System.Windows;
using ClientServerCommon;
using Common;
using System.Windows.Controls;

namespace WpfLib
{
}
