using Xunit;

// The tests share the station's settings (Properties.Settings.Default), as the program does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
