<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_index_Exit" %>
