#!/usr/bin/tcl
# Receiver configuration script: each block below sends one tab of settings with sendBlock.
set board BOARD ;# board the settings were saved from
puts "Configuration saved from board $board"
