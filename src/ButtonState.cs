using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public enum ButtonState { normal, hover, armed }
